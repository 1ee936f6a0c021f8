/*
 * Runs a dialogue script from the file named on the command line, on the console. It builds the
 * scene's three components by hand, sends Awake and then Start to them, and then loops over
 * frames: each frame sets Time.deltaTime and sends Update. After each frame the run ends with 0
 * when the engine reports the end or an unpaid purchase gate. While the engine waits, the program
 * reads one console line and passes it on as a tap or a pick.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using MyDrama;

namespace MyDramaExample
{
	// The scene, doing Unity's part: it creates the components, sends Awake and Start, runs the frames,
	// and passes on the player's taps (Enter) and picks (a number) from standard input.
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.WriteLine("usage: dotnet run --project example -- FILE");
				return 1;
			}
			// All components exist before Awake and Start go out, since GameManager's Start builds
			// the engine that every Update and the checks below use.
			new SceneStateManager();
			new MessageModule { nickNameText = new Text { name = "name" }, messageText = new Text { name = "line" } };
			GameManager game = new GameManager { script = File.ReadAllText(args[0]), choiceText = new Text { name = "choices" } };
			MonoBehaviour.SendMessageToAll("Awake");
			MonoBehaviour.SendMessageToAll("Start");
			Stopwatch clock = Stopwatch.StartNew();
			while (true)
			{
				// Each frame gets the real time since the previous one, so wait(1.5) holds about
				// one and a half seconds.
				Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
				clock.Restart();
				MonoBehaviour.SendMessageToAll("Update");
				CommandEngine engine = game.engine;
				if (engine.IsEnd())
				{
					Console.WriteLine("(the script has ended)");
					return 0;
				}
				// Nothing in this loop can pay the gate, so the engine would stop on it every
				// frame; the run ends instead.
				if (engine.GetPurchase() != null)
				{
					Console.WriteLine("(the script waits at purchase(" + engine.GetPurchase().key + "), which is not paid)");
					return 0;
				}
				if (engine.IsWaitingForInput() || engine.GetChoices() != null)
				{
					Console.WriteLine(engine.IsWaitingForInput() ? "(Enter to go on)" : "(a number to pick)");
					string line = Console.ReadLine();
					// Null means standard input has closed.
					if (line == null)
					{
						Console.WriteLine("(the input has ended)");
						return 0;
					}
					int number;
					// While a tap is awaited, any line counts as the tap, even a number. During a
					// menu, text that is not a number is ignored; so is an out-of-range number,
					// which Choose refuses. In both cases the prompt comes again on the next
					// frame.
					if (engine.IsWaitingForInput())
					{
						game.Next();
					}
					else if (int.TryParse(line, out number))
					{
						game.Choose(number);
					}
				}
				// The short sleep keeps the loop from spinning flat out while a timed wait counts
				// down.
				Thread.Sleep(10);
			}
		}
	}
}
