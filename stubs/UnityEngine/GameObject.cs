// Stand-in for the Unity engine's GameObject: the scene is not written, so every name finds a blank placeholder,
// whose SendMessage writes the call out.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;

		/// <summary>
		/// Unlike Unity's Find, this never gives null for an unknown name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return new GameObject { name = name };
		}

		public void SendMessage(string methodName, object value)
		{
			WriteCall(name, methodName, value);
		}

		internal static void WriteCall(string receiver, string methodName, object value)
		{
			IEnumerable<string> args = value as IEnumerable<string>;
			Debug.Log(receiver + "." + methodName + "(" + (args != null ? string.Join(",", args) : value) + ")");
		}
	}
}
