/*
 * Represents one branch of an if/else chain; Expression is "1" for a plain else, and conditionEnd
 * points to the chain's shared end.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ConditionCommand : CommandV1
	{
		public string Expression;
		public ConditionEndCommand conditionEnd;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text = text + "CONDITION : " + Expression + " ";
			return text;
		}

		public override void Execute(CommandEngine engine)
		{
			if (engine == null)
			{
				return;
			}
			// Jumps to the command numbered Id + 1, the first command of this branch's body.
			SingletonMonoBehaviour<GameManager>.Instance.JumpCommand(Id + 1);
		}
	}
}
