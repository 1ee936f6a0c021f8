/*
 * Common base for the version-1 script commands, adding nothing to Command.
 */
using UnityEngine;

namespace MyDrama.V1
{
	public class CommandV1 : Command
	{
	}
}
