/*
 * Opens a choice block and lists its options in script order along with their shared end command.
 * The parser sets useObjects from an "objects" argument and never sets looped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyDrama.V1
{
	public class ChoiceStartCommand : CommandV1
	{
		public List<ChoiceCommand> choices = new List<ChoiceCommand>();
		public bool useObjects;
		public bool looped;
		public ChoiceEndCommand choiceEnd;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text += "CHOICE START";
			return text;
		}
	}
}
