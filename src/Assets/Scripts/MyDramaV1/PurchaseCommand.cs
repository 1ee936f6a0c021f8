/*
 * Built from "purchase(key)" using the first argument as key; the parser never sets Time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyDrama.V1
{
	public class PurchaseCommand : CommandV1
	{
		public float Time;
		public string key;

		public override string ToString()
		{
			string text = "ID : " + Id.ToString() + " ";
			text = text + "PURCHASE " + this.key;
			return text;
		}
	}
}
