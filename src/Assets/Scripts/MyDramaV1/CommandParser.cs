using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyDrama.V1
{
	public class CommandParser
	{
		public static List<Command> Parse(string text)
		{
			CommandParser.RemoveMultilineComments(ref text);
			string[] textArray = text.Split(new char[]
			{
				'\n'
			});
			List<Command> list = new List<Command>();
			for (int i = 0; i < textArray.Length; i++)
			{
				CommandParser.ParseCommands(ref i, textArray, ref list);
			}
			for (int j = 0; j < list.Count; j++)
			{
				list[j].Id = j + 1;
			}
			return list;
		}

		private static void ParseArgs(string s, List<string> result)
		{
			string[] array = s.Split(new char[]
			{
				','
			});
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i].TrimStart(Array.Empty<char>());
				if (text.Length == 0 || text[0] != '"')
				{
					result.Add(text);
				}
				else
				{
					text = text.Substring(1);
					string text2 = text.TrimEnd(Array.Empty<char>());
					if (text2.Length > 0 && text2[text2.Length - 1] == '"')
					{
						result.Add(text.Substring(0, text2.Length - 1));
					}
					else
					{
						while (++i < array.Length)
						{
							string text3 = array[i].TrimEnd(Array.Empty<char>());
							if (text3.Length > 0 && text3[text3.Length - 1] == '"')
							{
								text = text + ',' + array[i].Substring(0, text3.Length - 1);
								break;
							}
							text = text + ',' + array[i];
						}
						result.Add(text);
					}
				}
			}
		}

		private static void ParseCommands(ref int i, string[] textArray, ref List<Command> commands)
		{
			string text = textArray[i];
			CommandParser.RemoveLineComment(ref text);
			text = text.Trim();
			if (text.Length == 0)
			{
				return;
			}
			int num = (text[0] == '@') ? text.IndexOf(' ') : 0;
			if (num < 0)
			{
				return;
			}
			List<string> list = new List<string>();
			int num5;
			int num2 = text.IndexOf('(', num);
			if (num2 == 0)
			{
				string text2 = string.Empty;
				int num3 = text.IndexOf(')', num2);
				if (num3 >= 0)
				{
					text2 = text.Substring(num2 + 1, num3 - num2 - 1).TrimStart(Array.Empty<char>());
					if (text2.Length > 0 && text2[0] == '"')
					{
						string text3 = text2.TrimEnd(Array.Empty<char>());
						if (text3.Length > 1 && text3[text3.Length - 1] != '"')
						{
							num3 = text.IndexOf('"', num3);
							if (num3 > 0)
							{
								int num4 = text.IndexOf('"') + 1;
								text2 = text.Substring(num4, num3 - num4);
								num3 = text.IndexOf(')', num3);
							}
							if (num3 < 0)
							{
								Debug.Log("Invalid line in script: " + text);
								return;
							}
						}
						else
						{
							text2 = text3.Trim(new char[]
							{
								'"'
							});
						}
					}
				}
				i = (num5 = i + 1);
				if (num5 < textArray.Length && textArray[i].Trim() == "{")
				{
					while (true)
					{
						i = (num5 = i + 1);
						if (num5 >= textArray.Length)
						{
							break;
						}
						text = textArray[i].Trim();
						if (text == "}")
						{
							return;
						}
						commands.Add(new ContentCommand
						{
							NickName = text2,
							Text = text.Replace("\\n", Environment.NewLine).Replace("¥n", Environment.NewLine)
						});
					}
					return;
				}
				i--;
				commands.Add(new ContentCommand
				{
					NickName = text2,
					Text = text.Substring(num3 + 1).Replace("\\n", Environment.NewLine).Replace("¥n", Environment.NewLine)
				});
				return;
			}
			else
			{
				if (num2 > 0)
				{
					int num6 = text.LastIndexOf(')');
					if (num6 >= 0)
					{
						CommandParser.ParseArgs(text.Substring(num2 + 1, num6 - num2 - 1), list);
					}
					text = text.Substring(0, num2).TrimEnd(Array.Empty<char>());
				}
				if (num > 0)
				{
					commands.Add(new CharacterCommand
					{
						Name = text.Substring(1, num - 1),
						FuncName = text.Substring(num + 1),
						Args = list
					});
					return;
				}
				if (text.Equals("wait_input"))
				{
					commands.Add(new WaitCommand
					{
						WaitForInput = true
					});
					return;
				}
				if (text.Equals("wait"))
				{
					WaitCommand waitCommand = new WaitCommand();
					if (list.Count > 0)
					{
						float.TryParse(list[0], out waitCommand.Time);
					}
					commands.Add(waitCommand);
					return;
				}
				if (text.Equals("purchase") && list.Count > 0 && !string.IsNullOrEmpty(list[0]))
				{
					commands.Add(new PurchaseCommand
					{
						key = list[0]
					});
					return;
				}
				if (text.Equals("choice_restart"))
				{
					ChoiceRestartCommand choiceRestartCommand = new ChoiceRestartCommand();
					int j = commands.Count - 1;
					int num7 = 0;
					while (j >= 0)
					{
						if (commands[j].GetType() == typeof(ChoiceStartCommand))
						{
							if (num7 <= 0)
							{
								choiceRestartCommand.choiceStart = (ChoiceStartCommand)commands[j];
								break;
							}
							num7--;
						}
						else if (commands[j].GetType() == typeof(ChoiceEndCommand))
						{
							num7++;
						}
						j--;
					}
					commands.Add(choiceRestartCommand);
					return;
				}
				if (text.Equals("clear"))
				{
					commands.Add(new ClearCommand());
					return;
				}
				if (text.Equals("set_expression"))
				{
					if (list.Count > 0)
					{
						commands.Add(new SetExpressionCommand
						{
							Expression = list[0]
						});
					}
					return;
				}
				if (text.Equals("if"))
				{
					ConditionStartCommand condStartCmd = new ConditionStartCommand();
					commands.Add(condStartCmd);
					i--;
					while (++i < textArray.Length)
					{
						if (condStartCmd.conditions.Count == 0)
						{
							ConditionCommand conditionCommand = new ConditionCommand();
							if (list.Count > 0)
							{
								conditionCommand.Expression = list[0];
							}
							condStartCmd.conditions.Add(conditionCommand);
							commands.Add(conditionCommand);
						}
						else
						{
							text = textArray[i].Trim();
							if (text.Length == 0)
							{
								continue;
							}
							if (string.Compare(text, 0, "else", 0, 4) != 0)
							{
								i--;
								break;
							}
							ConditionCommand conditionCommand2 = new ConditionCommand();
							if (text.Length > 4)
							{
								num2 = text.IndexOf('(');
								int num8 = text.LastIndexOf(')');
								if (num2 > 0 && num8 > num2)
								{
									num2++;
									conditionCommand2.Expression = text.Substring(num2, num8 - num2).Trim(new char[]
									{
										'"'
									}).Trim();
								}
							}
							else
							{
								conditionCommand2.Expression = "1";
							}
							condStartCmd.conditions.Add(conditionCommand2);
							commands.Add(conditionCommand2);
						}
						i = (num5 = i + 1);
						if (num5 >= textArray.Length || textArray[i].Trim() != "{")
						{
							i--;
							break;
						}
						while (true)
						{
							i = (num5 = i + 1);
							if (num5 >= textArray.Length)
							{
								break;
							}
							if (textArray[i].Trim() == "}")
							{
								break;
							}
							CommandParser.ParseCommands(ref i, textArray, ref commands);
						}
					}
					ConditionEndCommand end = new ConditionEndCommand
					{
						Clear = true
					};
					condStartCmd.conditions.ForEach(delegate(ConditionCommand C)
					{
						C.conditionEnd = end;
					});
					condStartCmd.conditionEnd = end;
					commands.Add(end);
					return;
				}
				if (text.Equals("choice"))
				{
					i = (num5 = i + 1);
					if (num5 >= textArray.Length || textArray[i].Trim() != "{")
					{
						i--;
						return;
					}
					ChoiceStartCommand choiceStartCommand = new ChoiceStartCommand();
					foreach (string a in list)
					{
						if (a == "objects")
						{
							choiceStartCommand.useObjects = true;
						}
					}
					commands.Add(choiceStartCommand);
					while (true)
					{
						i = (num5 = i + 1);
						if (num5 >= textArray.Length)
						{
							break;
						}
						text = textArray[i].Trim();
						if (text == "}")
						{
							break;
						}
						if (text.Length != 0)
						{
							ChoiceCommand choiceCommand = new ChoiceCommand();
							int num9 = text.IndexOf("@if");
							if (num9 >= 0)
							{
								choiceCommand.Text = text.Substring(0, num9).Trim();
								int num10 = text.IndexOf('(', num9);
								if (num10 >= 0)
								{
									int num11 = text.IndexOf(')', num10);
									if (num11 >= 0)
									{
										choiceCommand.Key = text.Substring(num10 + 1, num11 - num10 - 1).Trim();
									}
								}
							}
							else
							{
								choiceCommand.Text = text;
							}
							commands.Add(choiceCommand);
							choiceStartCommand.choices.Add(choiceCommand);
							i = (num5 = i + 1);
							if (num5 >= textArray.Length || textArray[i].Trim() != "{")
							{
								i--;
							}
							else
							{
								while (true)
								{
									i = (num5 = i + 1);
									if (num5 >= textArray.Length)
									{
										break;
									}
									text = textArray[i].Trim();
									if (text == "}")
									{
										break;
									}
									CommandParser.ParseCommands(ref i, textArray, ref commands);
								}
							}
						}
					}
					ChoiceEndCommand end2 = new ChoiceEndCommand
					{
						Clear = true
					};
					choiceStartCommand.choices.ForEach(delegate(ChoiceCommand C)
					{
						C.choiceEnd = end2;
					});
					choiceStartCommand.choiceEnd = end2;
					commands.Add(end2);
					return;
				}
				commands.Add(new FuncCommand
				{
					Name = text,
					Args = list
				});
				return;
			}
		}

		private static void RemoveMultilineComments(ref string text)
		{
			int num;
			while ((num = text.IndexOf("/*")) >= 0)
			{
				int num2 = text.IndexOf("*/", num);
				text = text.Remove(num, ((num2 < 0) ? text.Length : (num2 + 2)) - num);
			}
		}

		private static void RemoveLineComment(ref string line)
		{
			int num = line.IndexOf("//");
			if (num >= 0)
			{
				line = line.Substring(0, num);
			}
		}
	}
}
