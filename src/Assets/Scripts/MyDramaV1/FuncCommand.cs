/*
 * Sends Name to the GameManager instance through SendMessage with the whole Args list as one
 * parameter. ToString renders lines such as "ID : 4 fade(1,2)".
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyDrama.V1
{
	public class FuncCommand : CommandV1
	{
		public string Name;
		public List<string> Args;

		public override void Execute(CommandEngine engine)
		{
			SingletonMonoBehaviour<GameManager>.Instance.SendMessage(Name, Args);
		}

		public override string ToString()
		{
			string str = "ID : " + Id.ToString() + " ";
			str = str + Name + "(";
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
