/*
 * Plays short scripts through Scene, frame by frame, and checks which lines appear. The tests
 * cover menus and restart, conditions set by set_expression, tap and timed waits, and the purchase
 * gate.
 */
using Xunit;
using UnityEngine;

namespace MyDrama.Tests
{
	public class PlayTests
	{
		[Fact]
		public void PickRunsOnlyItsBranchAndRestartOffersTheMenuAgain()
		{
			Scene scene = new Scene(string.Join("\n", "choice", "{", "Stay", "{", "(A) stay", "choice_restart", "}",
				"Secret @if(key)", "{", "(A) secret", "}", "Leave", "{", "(A) leave", "}", "}", "(A) end"));

			scene.Frames(2);
			// Secret is left out because key has no value and reads 0.
			Assert.Equal("1. Stay\n2. Leave", scene.game.choiceText.text);
			scene.game.Choose(1);
			Assert.Equal("", scene.game.choiceText.text);
			// Stay shows its own line, then choice_restart reopens the same menu.
			Assert.Equal(new[] { "A: stay" }, scene.Frames(5));
			Assert.Equal("1. Stay\n2. Leave", scene.game.choiceText.text);
			scene.game.Choose(2);
			Assert.Equal(new[] { "A: leave", "A: end" }, scene.Frames(5));
			Assert.True(scene.game.engine.IsEnd());
		}

		[Fact]
		public void ConditionsTakeTheBranchThatSetExpressionMadeTrue()
		{
			Scene scene = new Scene(string.Join("\n", "set_expression(score = score + 2)",
				"if(score == 1)", "{", "(A) one", "}", "else if(score == 2)", "{", "(A) two", "}", "else", "{", "(A) other", "}",
				"if(unset)", "{", "(A) unset", "}", "(A) end"));

			// score starts at 0, so score + 2 makes 2; unset reads 0, so its branch is skipped.
			Assert.Equal(new[] { "A: two", "A: end" }, scene.Frames(10));
		}

		[Fact]
		public void WaitsHoldTheScriptUntilTheTapOrTheTime()
		{
			Scene scene = new Scene("wait_input\n(A) tapped\nwait(1)\n(A) timed");
			Time.deltaTime = 0.4f;

			Assert.Empty(scene.Frames(3));
			Assert.True(scene.game.engine.IsWaitingForInput());
			scene.game.Next();
			Assert.Equal(new[] { "A: tapped" }, scene.Frames(2));
			// At 0.4 per frame, wait(1) counts 0.6, then 0.2, and lets the script go on after
			// that.
			Assert.Empty(scene.Frames(2));
			Assert.Equal(new[] { "A: timed" }, scene.Frames(2));
		}

		[Fact]
		public void PurchaseGateHoldsWhileUnpaid()
		{
			Scene scene = new Scene("purchase(full_game)\n(A) paid");

			Assert.Empty(scene.Frames(3));
			Assert.Equal("full_game", scene.game.engine.GetPurchase().key);
			// Billing's set is static, so the finally block removes the key and later tests see
			// the gate unpaid.
			Billing.purchased.Add("full_game");
			try
			{
				Assert.Equal(new[] { "A: paid" }, scene.Frames(2));
			}
			finally
			{
				Billing.purchased.Remove("full_game");
			}
		}
	}
}
