/*
 * Turns script text into a flat, ordered list of commands. Block comments are stripped first, then
 * the text is split into lines, and each ParseCommands call consumes one or more lines through the
 * shared ref index. Lines starting with '(' are dialogue, lines starting with '@' call scene
 * objects, known keywords build control commands, and anything else becomes a FuncCommand. The
 * "if" and "choice" blocks recurse into ParseCommands and emit their start, branch, body and end
 * commands inline, linked by references. Ids are assigned by position at the end.
 */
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
			string[] textArray = text.Split('\n');
			List<Command> commands = new List<Command>();
			for (int i = 0; i < textArray.Length; i++)
			{
				// ParseCommands leaves i on the last line it consumed, and the loop's i++ moves
				// past that line.
				CommandParser.ParseCommands(ref i, textArray, ref commands);
			}
			for (int j = 0; j < commands.Count; j++)
			{
				// Ids are 1-based and follow list order, which the Id + 1 jumps in ChoiceCommand
				// and ConditionCommand rely on.
				commands[j].Id = j + 1;
			}
			return commands;
		}

		/// <summary>
		/// Splits on commas and rejoins pieces that belong to one quoted argument. For example, `1,
		/// "a, b", c` splits into "1", ` "a`, ` b"` and ` c`, and the result is "1", "a, b" and
		/// "c". Unquoted arguments lose only their leading whitespace.
		/// </summary>
		private static void ParseArgs(string s, List<string> result)
		{
			string[] parts = s.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				string text = parts[i].TrimStart();
				if (text.Length == 0 || text[0] != '"')
				{
					result.Add(text);
				}
				else
				{
					text = text.Substring(1);
					string trimmed = text.TrimEnd();
					if (trimmed.Length > 0 && trimmed[trimmed.Length - 1] == '"')
					{
						result.Add(text.Substring(0, trimmed.Length - 1));
					}
					else
					{
						// Without a closing quote, every remaining piece is joined into the last
						// argument.
						while (++i < parts.Length)
						{
							string part = parts[i].TrimEnd();
							if (part.Length > 0 && part[part.Length - 1] == '"')
							{
								text = text + ',' + parts[i].Substring(0, part.Length - 1);
								break;
							}
							text = text + ',' + parts[i];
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
			// For '@' lines the first space separates the object name from the function. Other
			// lines use 0, and an '@' line without a space is dropped.
			int spaceIndex = (text[0] == '@') ? text.IndexOf(' ') : 0;
			if (spaceIndex < 0)
			{
				return;
			}
			List<string> args = new List<string>();
			int openIndex = text.IndexOf('(', spaceIndex);
			// A '(' at position 0 marks a dialogue line: "(guide) Hello" gives speaker "guide" and
			// the text after ')', leading space included.
			if (openIndex == 0)
			{
				string nickName = string.Empty;
				int closeIndex = text.IndexOf(')', openIndex);
				if (closeIndex >= 0)
				{
					nickName = text.Substring(openIndex + 1, closeIndex - openIndex - 1).TrimStart();
					if (nickName.Length > 0 && nickName[0] == '"')
					{
						string quotedName = nickName.TrimEnd();
						// Handles quoted speakers that contain ')': for `("a)b") hi` the first ')'
						// gives `"a`, so the name is taken between the quotes as "a)b" and the
						// next ')' closes it.
						if (quotedName.Length > 1 && quotedName[quotedName.Length - 1] != '"')
						{
							closeIndex = text.IndexOf('"', closeIndex);
							if (closeIndex > 0)
							{
								int nameStart = text.IndexOf('"') + 1;
								nickName = text.Substring(nameStart, closeIndex - nameStart);
								closeIndex = text.IndexOf(')', closeIndex);
							}
							if (closeIndex < 0)
							{
								Debug.Log("Invalid line in script: " + text);
								return;
							}
						}
						else
						{
							nickName = quotedName.Trim('"');
						}
					}
				}
				// When the next line is exactly "{", every line up to "}" becomes a ContentCommand
				// for the same speaker, and the header's trailing text is ignored. i is left on
				// the "}".
				if (++i < textArray.Length && textArray[i].Trim() == "{")
				{
					while (true)
					{
						if (++i >= textArray.Length)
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
							NickName = nickName,
							Text = text.Replace("\\n", Environment.NewLine).Replace("¥n", Environment.NewLine)
						});
					}
					return;
				}
				// Steps back so that the line peeked at above is parsed by the caller.
				i--;
				commands.Add(new ContentCommand
				{
					NickName = nickName,
					Text = text.Substring(closeIndex + 1).Replace("\\n", Environment.NewLine).Replace("¥n", Environment.NewLine)
				});
				return;
			}
			else
			{
				if (openIndex > 0)
				{
					// The arguments lie between the first '(' after the space and the last ')',
					// and the command name is whatever precedes the '('.
					int lastCloseIndex = text.LastIndexOf(')');
					if (lastCloseIndex >= 0)
					{
						CommandParser.ParseArgs(text.Substring(openIndex + 1, lastCloseIndex - openIndex - 1), args);
					}
					text = text.Substring(0, openIndex).TrimEnd();
				}
				if (spaceIndex > 0)
				{
					// "@hero wave(1)" gives Name "hero", FuncName "wave" and Args ["1"].
					commands.Add(new CharacterCommand
					{
						Name = text.Substring(1, spaceIndex - 1),
						FuncName = text.Substring(spaceIndex + 1),
						Args = args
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
					if (args.Count > 0)
					{
						// An unparsable number leaves Time at 0.
						float.TryParse(args[0], out waitCommand.Time);
					}
					commands.Add(waitCommand);
					return;
				}
				// A "purchase" without a non-empty first argument falls through to a FuncCommand
				// named "purchase".
				if (text.Equals("purchase") && args.Count > 0 && !string.IsNullOrEmpty(args[0]))
				{
					commands.Add(new PurchaseCommand
					{
						key = args[0]
					});
					return;
				}
				if (text.Equals("choice_restart"))
				{
					ChoiceRestartCommand choiceRestartCommand = new ChoiceRestartCommand();
					// Walks backwards counting closed choice blocks: each ChoiceEndCommand raises
					// depth, and a ChoiceStartCommand matches only at depth 0, which makes it the
					// innermost choice still open.
					int j = commands.Count - 1;
					int depth = 0;
					while (j >= 0)
					{
						if (commands[j].GetType() == typeof(ChoiceStartCommand))
						{
							if (depth <= 0)
							{
								choiceRestartCommand.choiceStart = (ChoiceStartCommand)commands[j];
								break;
							}
							depth--;
						}
						else if (commands[j].GetType() == typeof(ChoiceEndCommand))
						{
							depth++;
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
					// Without an argument no command is emitted.
					if (args.Count > 0)
					{
						commands.Add(new SetExpressionCommand
						{
							Expression = args[0]
						});
					}
					return;
				}
				// Parses "if(x) {...}", then any "else(y) {...}" or "else {...}" lines, emitting a
				// ConditionStartCommand, then one ConditionCommand per branch followed by that
				// branch's body, and finally a shared ConditionEndCommand.
				if (text.Equals("if"))
				{
					ConditionStartCommand condStartCmd = new ConditionStartCommand();
					commands.Add(condStartCmd);
					// The loop pre-increments, so the first pass revisits the "if" line, using
					// only its already parsed argument.
					i--;
					while (++i < textArray.Length)
					{
						if (condStartCmd.conditions.Count == 0)
						{
							ConditionCommand conditionCommand = new ConditionCommand();
							if (args.Count > 0)
							{
								conditionCommand.Expression = args[0];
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
							// The first non-empty line not starting with "else" ends the chain and
							// is handed back to the caller.
							if (string.Compare(text, 0, "else", 0, 4) != 0)
							{
								i--;
								break;
							}
							ConditionCommand elseCondition = new ConditionCommand();
							if (text.Length > 4)
							{
								openIndex = text.IndexOf('(');
								int exprEnd = text.LastIndexOf(')');
								if (openIndex > 0 && exprEnd > openIndex)
								{
									openIndex++;
									elseCondition.Expression = text.Substring(openIndex, exprEnd - openIndex).Trim('"').Trim();
								}
							}
							else
							{
								// A bare "else" gets the expression "1"; "else(y)" takes y with
								// surrounding quotes trimmed.
								elseCondition.Expression = "1";
							}
							condStartCmd.conditions.Add(elseCondition);
							commands.Add(elseCondition);
						}
						// A branch whose next line is not "{" ends the whole chain.
						if (++i >= textArray.Length || textArray[i].Trim() != "{")
						{
							i--;
							break;
						}
						while (true)
						{
							if (++i >= textArray.Length)
							{
								break;
							}
							if (textArray[i].Trim() == "}")
							{
								break;
							}
							// Nested blocks consume their own braces, so the next "}" seen here
							// closes this branch.
							CommandParser.ParseCommands(ref i, textArray, ref commands);
						}
					}
					ConditionEndCommand end = new ConditionEndCommand
					{
						Clear = true
					};
					// Every branch and the start command share one end object.
					condStartCmd.conditions.ForEach(delegate(ConditionCommand condition)
					{
						condition.conditionEnd = end;
					});
					condStartCmd.conditionEnd = end;
					commands.Add(end);
					return;
				}
				if (text.Equals("choice"))
				{
					// A "choice" not followed by a "{" line emits nothing.
					if (++i >= textArray.Length || textArray[i].Trim() != "{")
					{
						i--;
						return;
					}
					ChoiceStartCommand choiceStartCommand = new ChoiceStartCommand();
					foreach (string arg in args)
					{
						if (arg == "objects")
						{
							choiceStartCommand.useObjects = true;
						}
					}
					commands.Add(choiceStartCommand);
					while (true)
					{
						if (++i >= textArray.Length)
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
							// "Go left @if(has_key)" gives Text "Go left" and Key "has_key".
							int ifIndex = text.IndexOf("@if");
							if (ifIndex >= 0)
							{
								choiceCommand.Text = text.Substring(0, ifIndex).Trim();
								int keyStart = text.IndexOf('(', ifIndex);
								if (keyStart >= 0)
								{
									int keyEnd = text.IndexOf(')', keyStart);
									if (keyEnd >= 0)
									{
										choiceCommand.Key = text.Substring(keyStart + 1, keyEnd - keyStart - 1).Trim();
									}
								}
							}
							else
							{
								choiceCommand.Text = text;
							}
							commands.Add(choiceCommand);
							choiceStartCommand.choices.Add(choiceCommand);
							if (++i >= textArray.Length || textArray[i].Trim() != "{")
							{
								// An option without a "{" body hands the peeked line back.
								i--;
							}
							else
							{
								while (true)
								{
									if (++i >= textArray.Length)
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
					ChoiceEndCommand end = new ChoiceEndCommand
					{
						Clear = true
					};
					// Every option and the start command share one end object.
					choiceStartCommand.choices.ForEach(delegate(ChoiceCommand choice)
					{
						choice.choiceEnd = end;
					});
					choiceStartCommand.choiceEnd = end;
					commands.Add(end);
					return;
				}
				// Any other name, such as "fade(1, 2)", becomes Name "fade" with Args ["1", "2"].
				commands.Add(new FuncCommand
				{
					Name = text,
					Args = args
				});
				return;
			}
		}

		private static void RemoveMultilineComments(ref string text)
		{
			int start;
			while ((start = text.IndexOf("/*")) >= 0)
			{
				int end = text.IndexOf("*/", start);
				text = text.Remove(start, ((end < 0) ? text.Length : (end + 2)) - start);
			}
		}

		private static void RemoveLineComment(ref string line)
		{
			// "//" cuts the line wherever it appears, inside quotes included.
			int index = line.IndexOf("//");
			if (index >= 0)
			{
				line = line.Substring(0, index);
			}
		}
	}
}
