// Stand-in for the Google Mobile Ads rewarded video: a requested video loads at once and then reports loaded.
using UnityEngine;

public static class RewardedVideo
{
	static bool s_bLoaded = false;

	public static void LoadAd()
	{
		s_bLoaded = true;
		Debug.Log("RewardedVideo : loaded");
	}

	public static bool IsLoaded()
	{
		return s_bLoaded;
	}
}
