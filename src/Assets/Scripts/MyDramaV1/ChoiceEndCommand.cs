/*
 * Marks the end of a choice block; the parser always sets Clear, which ToString shows as
 * "(CLEAR)".
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ChoiceEndCommand : CommandV1
	{
		public bool Clear;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CHOICE END";
			if (Clear)
			{
				text += "(CLEAR)";
			}
			return text;
		}
	}
}
