/*
 * Represents one option inside a choice block, with its display Text, an optional Key taken from
 * an "@if(...)" suffix, and a link to the block's shared end.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ChoiceCommand : CommandV1
	{
		public string Text;
		public string Key;
		public ChoiceEndCommand choiceEnd;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text = text + "CHOICE : " + Text + " ";
			text = text + "KEY : " + (Key ?? "NA ");
			return text;
		}

		public override void Execute(CommandEngine engine)
		{
			if (engine == null)
			{
				return;
			}
			// Jumps to the command numbered Id + 1, which the parser places as the first command
			// of this option's body when it has one.
			SingletonMonoBehaviour<GameManager>.Instance.JumpCommand(Id + 1);
		}
	}
}
