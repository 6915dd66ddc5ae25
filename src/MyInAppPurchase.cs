using UnityEngine;

/// <summary>
/// Gem packs bought with money: Shop rows 4 to 7, PayValue the price and ChargeValue the gems.
/// </summary>
public class MyInAppPurchase : MonoBehaviour
{
	public void Init()
	{
		for (int i = 4; i <= 7; i++)
		{
			ShopData pData = ShopTable.GetDataID(i);
			if (pData != null)
				InAppBilling.AddProduct(pData.ItemID, pData.PayValue);
		}
	}

	/// <summary>
	/// iShopID is the Shop row; the gems are added only when the store answers paid.
	/// </summary>
	public void AddGem(int iShopID)
	{
		InAppBilling.Purchase(iShopID, (bool bPaid) =>
		{
			_Debug.Log("MyInAppPurchase : " + iShopID + " - " + (bPaid ? "paid" : "unpaid"));

			if (bPaid == true)
			{
				MyGameManager.GetGI().AddGem((ulong)ShopTable.GetDataID(iShopID).ChargeValue);
				MyGameManager.GetGC().RefreshData();
				MyGameManager.GameSave();
			}
		});
	}
}
