/*
 * Parses one script that uses every construct and checks each command's ToString. It then checks
 * the links the parser sets between the commands of each block.
 */
using System.Collections.Generic;
using Xunit;
using MyDrama.V1;

namespace MyDrama.Tests
{
	public class ParserTests
	{
		[Fact]
		public void ParsesEveryConstruct()
		{
			// Comments make no command; a (Name) line followed by a brace block gives one command
			// per line, and () gives the narrator.
			List<Command> commands = CommandParser.Parse(string.Join("\n",
				"// opening", "/* a block", "comment */",
				"(Alice) Hello, world", "(\"Bob, Jr.\") Hi", "() The wind blows.",
				"(Carol)", "{", "Line one", "Line two", "}",
				"@alice smile(\"big, wide\", 2)", "bgm(theme)", "wait(1.5)", "wait_input", "purchase(full_game)",
				"set_expression(score = score + 1)",
				"if(score > 1)", "{", "(Alice) High", "}", "else if(score == 1)", "{", "(Alice) One", "}", "else", "{", "}",
				"choice(objects)", "{", "Stay", "{", "choice_restart", "}", "Leave @if(score)", "}",
				"clear"));

			// Ids run from 1 without gaps; else becomes a condition on 1, and each block end is a
			// command of its own.
			Assert.Equal(new[]
			{
				"ID : 1 Alice: Hello, world", "ID : 2 Bob, Jr.: Hi", "ID : 3 NARRATOR: The wind blows.",
				"ID : 4 Carol:Line one", "ID : 5 Carol:Line two",
				"ID : 6 @alice smile(big, wide,2)", "ID : 7 bgm(theme)", "ID : 8 WAIT 1.5", "ID : 9 WAIT 0 (WAIT FOR INPUT)",
				"ID : 10 PURCHASE full_game", "ID : 11 SET EXPRESSION : score = score + 1 ",
				"ID : 12 CONDITION START", "ID : 13 CONDITION : score > 1 ", "ID : 14 Alice: High",
				"ID : 15 CONDITION : score == 1 ", "ID : 16 Alice: One", "ID : 17 CONDITION : 1 ", "ID : 18 CONDITION END(CLEAR)",
				"ID : 19 CHOICE START", "ID : 20 CHOICE : Stay KEY : NA ", "ID : 21 CHOICE RESTART",
				"ID : 22 CHOICE : Leave KEY : score", "ID : 23 CHOICE END(CLEAR)", "ID : 24 CLEAR"
			}, commands.ConvertAll(c => c.ToString()));

			// Quotes keep a comma inside one argument: "big, wide" stays whole, and 2 is a second
			// argument.
			Assert.Equal(new[] { "big, wide", "2" }, ((CharacterCommand)commands[5]).Args);
			ConditionStartCommand condition = (ConditionStartCommand)commands[11];
			// The if, else if and else conditions, Ids 13, 15 and 17, sit at indexes 12, 14 and 16
			// and share the end with Id 18.
			Assert.Equal(new[] { commands[12], commands[14], commands[16] }, condition.conditions);
			Assert.All(condition.conditions, c => Assert.Same(commands[17], c.conditionEnd));
			Assert.Same(commands[17], condition.conditionEnd);
			ChoiceStartCommand choice = (ChoiceStartCommand)commands[18];
			Assert.True(choice.useObjects);
			// The keyed Leave is still listed here, since the engine filters by key only at run
			// time.
			Assert.Equal(new[] { commands[19], commands[21] }, choice.choices);
			Assert.All(choice.choices, c => Assert.Same(commands[22], c.choiceEnd));
			Assert.Same(commands[22], choice.choiceEnd);
			// choice_restart points back to its start, which the engine uses to reopen the menu.
			Assert.Same(choice, ((ChoiceRestartCommand)commands[20]).choiceStart);
		}
	}
}
