/*
 * Sends FuncName, with the whole Args list as a single parameter, to the scene object named Name.
 * ToString renders lines such as "ID : 3 @hero wave(1,2)".
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyDrama.V1
{
	public class CharacterCommand : CommandV1
	{
		public string Name;
		public string FuncName;
		public List<string> Args;

		public override void Execute(CommandEngine engine)
		{
			GameObject character = GameObject.Find(Name);
			// When no object has that name the command does nothing.
			if (character != null)
			{
				character.SendMessage(FuncName, Args);
			}
		}

		public override string ToString()
		{
			string str = "ID : " + Id.ToString() + " ";
			str += "@" + Name + " " + FuncName + "(";
			int count = 0;
			foreach (string arg in Args)
			{
				if (count > 0)
				{
					str += ",";
				}
				str += arg;
				count++;
			}
			str += ")";
			return str;
		}
	}
}
