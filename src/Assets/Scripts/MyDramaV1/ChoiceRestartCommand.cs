/*
 * Refers back to the innermost still-open ChoiceStartCommand found by the parser, or null when
 * there is none.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ChoiceRestartCommand : CommandV1
	{
		public ChoiceStartCommand choiceStart;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CHOICE RESTART";
			return text;
		}
	}
}
