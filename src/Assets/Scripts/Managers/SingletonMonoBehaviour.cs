/*
 * Each Awake stores the behaviour in the static Instance, replacing any earlier one.
 */
using UnityEngine;

namespace MyDrama
{
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T Instance { get; private set; }

		protected virtual void Awake()
		{
			Instance = this as T;
		}
	}
}
