/*
 * Base script command with an Id; its Execute does nothing unless overridden.
 */
using UnityEngine;

namespace MyDrama
{
	public class Command
	{
		public int Id;

		public virtual void Execute(CommandEngine engine)
		{
		}
	}
}
