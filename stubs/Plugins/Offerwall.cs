// Stand-in for the offerwall service (Tapjoy's offerwall placement): it opens and closes at once, printing both, and grants nothing.
using System;

public static class Offerwall
{
	public static void Show(string strUserID, Action onClosed)
	{
		Console.WriteLine("Offerwall: open for " + (string.IsNullOrEmpty(strUserID) ? "guest" : strUserID));
		Console.WriteLine("Offerwall: closed");
		onClosed();
	}
}
