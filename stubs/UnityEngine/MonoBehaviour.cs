// Stand-in for the Unity engine's MonoBehaviour: Unity itself is not here. It keeps every behaviour created and sends
// them messages (Awake, Start, Update) as Unity's frame loop does, non-public methods included.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public static List<MonoBehaviour> all = new List<MonoBehaviour>();

		public MonoBehaviour()
		{
			all.Add(this);
		}

		public static void SendMessageToAll(string methodName)
		{
			foreach (MonoBehaviour behaviour in all.ToArray())
			{
				MethodInfo method = behaviour.FindMethod(methodName);
				if (method != null)
				{
					method.Invoke(behaviour, null);
				}
			}
		}

		public void SendMessage(string methodName, object value)
		{
			MethodInfo method = FindMethod(methodName);
			// Unity logs an error for a missing receiver; this stub writes the call out instead.
			if (method == null)
			{
				GameObject.WriteCall(GetType().Name, methodName, value);
				return;
			}
			method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
		}

		private MethodInfo FindMethod(string methodName)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}
}
