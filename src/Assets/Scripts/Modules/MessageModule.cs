/*
 * Shows the speaker's name and line. MessageState holds both as permanent state under the name
 * "message", and the module registers itself with SceneStateManager in Awake. ApplyState copies
 * the wanted state into the two Text fields and mirrors it into applied, so an unchanged pair
 * writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyDrama
{
	public class MessageState : SceneStateManager.StatePrototype
	{
		public string NickName = "";
		public string Text = "";

		public string GetName()
		{
			return "message";
		}
	}

	public class MessageModule : MonoBehaviour, SceneStateManager.Module
	{
		public Text nickNameText;
		public Text messageText;

		void Awake()
		{
			SceneStateManager.RegisterModule(this);
		}

		public void Init()
		{
		}

		public bool IsReady()
		{
			return true;
		}

		public int GetOrder()
		{
			return 0;
		}

		public void ApplyState(CommandEngine engine, SceneStateManager.State state, SceneStateManager.State applied)
		{
			MessageState message = state.Permanent<MessageState>();
			MessageState shown = applied.Permanent<MessageState>();
			if (message.NickName == shown.NickName && message.Text == shown.Text)
			{
				return;
			}
			nickNameText.text = message.NickName;
			messageText.text = message.Text;
			// Recording what is shown is what lets the next call with the same pair return early.
			shown.NickName = message.NickName;
			shown.Text = message.Text;
		}

		public void StateFromJSON(string json, SceneStateManager.State state)
		{
			state.permanent.FromJson<MessageState>(json);
		}
	}
}
