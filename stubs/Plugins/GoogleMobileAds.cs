// Stand-in for the GoogleMobileAds plugin's in-app purchase interfaces (GoogleMobileAds.Api).
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		void FinishPurchase();
	}

	public interface IDefaultInAppPurchaseProcessor
	{
		string AndroidPublicKey { get; }
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
	}
}
