// Stand-in for the store's in-app billing service: it knows the products the game registers, and a purchase answers unpaid (cancelled) unless a test has set bTestPayNext.
using System;
using System.Collections.Generic;

public static class InAppBilling
{
	// Only tests set this: the next purchase of a known product is paid, then it is cleared.
	public static bool bTestPayNext = false;

	static Dictionary<int, float> s_dicPrice = new Dictionary<int, float>();

	public static void AddProduct(int iProductID, float fPrice)
	{
		s_dicPrice[iProductID] = fPrice;
	}

	// The store's purchase dialog; onResult gets true only when the purchase is paid.
	public static void Purchase(int iProductID, Action<bool> onResult)
	{
		float fPrice;
		bool bPaid = false;
		if (s_dicPrice.TryGetValue(iProductID, out fPrice))
		{
			bPaid = bTestPayNext;
			bTestPayNext = false;
			Console.WriteLine("Billing: product " + iProductID + " for " + fPrice.ToString("0.00") + (bPaid ? ": paid" : ": unpaid"));
		}
		else
		{
			Console.WriteLine("Billing: unknown product " + iProductID);
		}
		onResult(bPaid);
	}
}
