using UnityEngine;

/// <summary>
/// Google Mobile Ads rewarded video.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
	public static string OutputMessage
	{
		set { _Debug.Log(value); }
	}

	public void RequestRewardBasedVideo()
	{
		RewardedVideo.LoadAd();
	}

	public bool IsVideoLoaded()
	{
		return RewardedVideo.IsLoaded();
	}
}
