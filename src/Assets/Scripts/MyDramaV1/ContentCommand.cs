/*
 * Represents a line of dialogue; an empty NickName is printed as "NARRATOR" by ToString.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class ContentCommand : CommandV1
	{
		public string NickName;
		public string Text;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			if (string.IsNullOrEmpty(NickName))
			{
				text += "NARRATOR:";
			}
			else
			{
				text = text + NickName + ":";
			}
			text += Text;
			return text;
		}

		public override void Execute(CommandEngine engine)
		{
			// Writes the speaker and text into the permanent MessageState and asks for an apply;
			// nothing is shown until SceneStateManager.ApplyState runs.
			MessageState state = SceneStateManager.GetState().Permanent<MessageState>();
			state.NickName = NickName;
			state.Text = Text;
			SceneStateManager.RequestApply();
		}
	}
}
