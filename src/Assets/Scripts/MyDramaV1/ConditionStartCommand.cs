/*
 * Opens an if/else chain and lists its branches in script order along with their shared end
 * command.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyDrama.V1
{
	public class ConditionStartCommand : CommandV1
	{
		public List<ConditionCommand> conditions = new List<ConditionCommand>();
		public ConditionEndCommand conditionEnd;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CONDITION START";
			return text;
		}
	}
}
