/*
 * Carries the first argument of a "set_expression" line; without an argument the parser emits no
 * command.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class SetExpressionCommand : CommandV1
	{
		public string Expression;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text = text + "SET EXPRESSION : " + Expression + " ";
			return text;
		}
	}
}
