/*
 * Closes an if/else chain; the parser always sets Clear, shown as "(CLEAR)" by ToString.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ConditionEndCommand : CommandV1
	{
		public bool Clear;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CONDITION END";
			if (Clear)
			{
				text += "(CLEAR)";
			}
			return text;
		}
	}
}
