/*
 * "wait(2.5)" sets Time to 2.5, and "wait_input" sets WaitForInput with Time left at 0.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class WaitCommand : CommandV1
	{
		public float Time;
		public bool WaitForInput;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text = text + "WAIT " + Time.ToString();
			if (WaitForInput)
			{
				text += " (WAIT FOR INPUT)";
			}
			return text;
		}
	}
}
