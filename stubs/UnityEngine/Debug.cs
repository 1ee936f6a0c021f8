// Stand-in for the Unity engine's Debug and Time: the log is the console; the frame loop sets deltaTime.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Time
	{
		/// <summary>
		/// A writable field here, unlike Unity's read-only deltaTime.
		/// </summary>
		public static float deltaTime;
	}
}
