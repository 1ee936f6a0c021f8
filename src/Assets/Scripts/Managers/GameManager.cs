/*
 * Owns the CommandEngine for the scene's script: Start parses script and builds the engine, and
 * Update advances the engine once per frame. The public methods pass jumps, taps and menu picks
 * through to the engine. The engine calls ShowChoices, which writes a numbered menu into
 * choiceText.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MyDrama.V1;

namespace MyDrama
{
	public class GameManager : SingletonMonoBehaviour<GameManager>
	{
		public string script;
		public Text choiceText;

		public CommandEngine engine { get; private set; }

		void Start()
		{
			engine = new CommandEngine(CommandParser.Parse(script));
		}

		void Update()
		{
			engine.Update();
		}

		public void JumpCommand(int id)
		{
			engine.JumpCommand(id);
		}

		public void Next()
		{
			engine.Next();
		}

		public void ShowChoices(List<ChoiceCommand> choices)
		{
			string text = "";
			for (int i = 0; i < choices.Count; i++)
			{
				// Numbers start at 1 to match Choose, e.g. Stay and Leave give "1. Stay\n2.
				// Leave".
				text += (i + 1).ToString() + ". " + choices[i].Text + "\n";
			}
			choiceText.text = text.TrimEnd('\n');
		}

		public void Choose(int number)
		{
			// The menu is blanked only when the engine accepted the number.
			if (engine.Choose(number))
			{
				choiceText.text = "";
			}
		}
	}
}
