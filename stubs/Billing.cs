// Stand-in for the app store's billing: it answers unpaid. Only a test's own call adds a purchased key.
using System.Collections.Generic;

public static class Billing
{
	internal static HashSet<string> purchased = new HashSet<string>();

	public static bool IsPurchased(string key)
	{
		return purchased.Contains(key);
	}
}
