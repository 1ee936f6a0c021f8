/*
 * Checks that lines show one at a time and that clear empties the window. Also checks that state
 * saved as JSON and read into a fresh scene shows the last line again.
 */
using Xunit;

namespace MyDrama.Tests
{
	public class SceneStateTests
	{
		[Fact]
		public void ShowsEachLineInTurnAndClearEmptiesTheWindow()
		{
			Scene scene = new Scene("(Alice) Hello\n() It rains.\n(Carol)\n{\nOne\nTwo\n}\nclear");

			Assert.Equal(new[] { "Alice: Hello", ": It rains.", "Carol:One", "Carol:Two", ":" }, scene.Frames(10));
			Assert.True(scene.game.engine.IsEnd());
		}

		[Fact]
		public void SavedStateReadBackShowsTheLastLineAgain()
		{
			Scene scene = new Scene("(Alice) Hello\n(Bob) Bye");
			scene.Frames(5);
			string json = SceneStateManager.GetState().ToJson();

			// An empty script leaves the window blank, so "Bob: Bye" can only come from the saved
			// json.
			scene = new Scene("");
			scene.Frames(1);
			Assert.Equal(":", scene.Line);
			SceneStateManager.ResetState();
			SceneStateManager.GetState().FromJson(json);
			SceneStateManager.ReapplyState(scene.game.engine);
			Assert.Equal("Bob: Bye", scene.Line);
		}
	}
}
