using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsHandler : IDefaultInAppPurchaseProcessor {

	readonly string[] validSkus = new string[] { "com.GarteVan.Invention" };  // just one.
	
	public string AndroidPublicKey {
		get { return null; }  // not needed in our case.  This is NOT the same as the google wallet key.
	}
	
	public void ProcessCompletedInAppPurchase(IInAppPurchaseResult result) {
		// The purchase is finished before any crediting happens.
		result.FinishPurchase();
		
		GoogleMobileAdsScript.OutputMessage = "Purchase Succeeded! Credit user here.";
	}
	
	public bool IsValidPurchase(string sku) {
		
		// This is an exact, case-sensitive match; anything not listed is rejected.
		foreach (string legalSku in validSkus) {
			if (sku == legalSku) {
				return true;
			}
		}
		return false;
	}
}
