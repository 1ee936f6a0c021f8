/*
 * Marker produced by a "clear" line, carrying nothing beyond its Id.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ClearCommand : CommandV1
	{
		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CLEAR";
			return text;
		}
	}
}
