using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MyDrama;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MyDrama.Tests
{
	// The scene as the example sets it up: SceneStateManager, MessageModule and GameManager, after Awake and Start.
	public class Scene
	{
		public MessageModule message;
		public GameManager game;

		public Scene(string script)
		{
			// These lists are static and outlive a test. Clearing them keeps the old scene's
			// behaviours from getting Update.
			MonoBehaviour.all.Clear();
			if (SceneStateManager.m_modules != null)
			{
				SceneStateManager.m_modules.Clear();
			}
			// Built in the same order as the example so Awake runs in the same order.
			new SceneStateManager();
			message = new MessageModule { nickNameText = new Text(), messageText = new Text() };
			game = new GameManager { script = script, choiceText = new Text() };
			MonoBehaviour.SendMessageToAll("Awake");
			MonoBehaviour.SendMessageToAll("Start");
		}

		public string Line
		{
			// An empty window reads ":".
			get { return message.nickNameText.text + ":" + message.messageText.text; }
		}

		// Runs the frames and gives each line shown, in turn.
		public List<string> Frames(int count)
		{
			List<string> lines = new List<string>();
			string last = Line;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour.SendMessageToAll("Update");
				// Only changes are recorded, so a line shown over several frames counts once.
				if (Line != last)
				{
					last = Line;
					lines.Add(Line);
				}
			}
			return lines;
		}
	}
}
