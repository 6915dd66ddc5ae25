/*
 * Sets up the shop screen: gem package prices, free-gem texts, and a rewarded movie limited to
 * once every 15 minutes. Init fills the price labels from shop rows 4 to 7. If a Unity Ads movie
 * is ready, it works out the remaining cooldown from the saved time of the last watched movie;
 * otherwise it shows a lock message. Update counts the cooldown down each frame. WatchedVideo
 * restarts the cooldown, saves the time, grants 10 gems and re-enables the touch input that the
 * ad-playing methods disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class SceneShop : MonoBehaviour 
{
	public Text[]	CoinText = new Text[4];//ChargeMoneyText
	public Text[]	CoinValue = new Text[4];//ChargeMoneyValue
	public Text[]	GemText = new Text[4];//ChargeJewelText
	public Text[]	GemValue = new Text[4];//ChargeJewelValue

	public Text	textFreeGem;
	public Text	textAdWatchGem;
	public Text	textAdWatchGemExplanation;
	public InventionPlacement	mInventionPlacement;
	public UnityAdsScript		mUnitAdScript;
	public GoogleMobileAdsScript	mGooglMobileAds;
	public UnderConstructionObject	mUnderConstructionObject;

	public Text	textFreeMovieCount;
	float		fFreeMovieCount;
	/// <summary>
	/// bFreeMovieDelay means the cooldown is running, and bShowFreeMovuePlay means FreeGemToMovie
	/// may start a movie. Init, Update and WatchedVideo each set them as opposite values.
	/// </summary>
	bool		bFreeMovieDelay = false;
	bool		bShowFreeMovuePlay = false;

	public GameObject	mShopMovieLock;
	public Text			textShopLockMsg;

	//==================gem shop==================
	private List<string> m_GemShopID = new List<string>();
	Dictionary<string, Texture2D> itemsTextures;
	Dictionary<string, bool> itemsAffordability;
	//==================gem shop==================
	public MyInAppPurchase	myInAppPurchase;


	void Start () {
	}

	void Update()
	{
		// Counts down the ad cooldown; on reaching zero the free movie can be played again.
		if( bFreeMovieDelay == true )
		{
			fFreeMovieCount -= Time.deltaTime;
			if( fFreeMovieCount <= 0f )
			{
				fFreeMovieCount = 0f;
				bFreeMovieDelay = false;
				bShowFreeMovuePlay = true;
			}
			textFreeMovieCount.text = CommonClass.ToTimeString( fFreeMovieCount );
		}
	}

	public void OnGUI()
	{
	}
	
	public void Init()
	{
		myInAppPurchase.Init();

		ShopData shopdata = ShopTable.GetDataID(0);		

		textFreeGem.text = StringTable.GetDataID(82);
		textAdWatchGem.text = StringTable.GetDataID(83);
		textAdWatchGemExplanation.text = StringTable.GetDataID(84);

		shopdata = ShopTable.GetDataID(4);
		// PayValue is shown with two decimals as the price, and ChargeValue as the number of gems
		// granted.
		GemValue[0].text = shopdata.PayValue.ToString("0.00");
		GemText[0].text = shopdata.ChargeValue.ToString();
		shopdata = ShopTable.GetDataID(5);
		GemValue[1].text = shopdata.PayValue.ToString("0.00");
		GemText[1].text = shopdata.ChargeValue.ToString();
		shopdata = ShopTable.GetDataID(6);
		GemValue[2].text = shopdata.PayValue.ToString("0.00");
		GemText[2].text = shopdata.ChargeValue.ToString();
		shopdata = ShopTable.GetDataID(7);
		GemValue[3].text = shopdata.PayValue.ToString("0.00");
		GemText[3].text = shopdata.ChargeValue.ToString();
		
		mShopMovieLock.SetActive(false);
		if( IsReadyUnityMovie() == true )
		{
			TimeSpan TimeDate;

			// The time elapsed since the last rewarded movie, read from the timestamp stored with
			// DateTime.ToBinary.
			TimeDate = System.DateTime.Now - System.DateTime.FromBinary(MyGameManager.GetGI().GetGameData.BinaryTimeFreeGemToMovie);

			if( TimeDate.TotalSeconds >= 15*60 )
			{
				bShowFreeMovuePlay = true;
				bFreeMovieDelay = false;
				fFreeMovieCount = 0;
			}
			else
			{
				bShowFreeMovuePlay = false;
				bFreeMovieDelay = true;
				// For example, if 5 minutes have passed since the last movie, 900 - 300 = 600
				// seconds remain to count down.
				fFreeMovieCount = (15*60) - (float)TimeDate.TotalSeconds;
			}
		}
		else
		{
			mShopMovieLock.SetActive(true);
			textShopLockMsg.text = StringTable.GetDataID(86);
		}

		mUnderConstructionObject.Show( true );

		textFreeMovieCount.text = CommonClass.ToTimeString( fFreeMovieCount );

		MyGameManager.GA_LogEvent("InventionCity_Play", "Shop Scene", "Shop In",1);
	}
	
	public void AddGem(int iGem)
	{
		myInAppPurchase.AddGem( iGem );
	}
	
	public void FreeGemToMovie()
	{
		if( bShowFreeMovuePlay == true )
		{
			MyGameManager.GetIM().TouchDisable();
			// Each caller passes its own argument: 0 here, and 1 and 2 in the two stage methods
			// below.
			mUnitAdScript.PlayUnityAdsMovie( 0 );
			// Cleared at once so that repeated taps cannot start a second movie before
			// WatchedVideo restarts the cooldown.
			bShowFreeMovuePlay = false;
		}
	}
	public bool IsReadyUnityMovie()
	{
		return mUnitAdScript.IsReadyMovie();
	}

	public void RequestRewardBasedVideo()
	{
		mGooglMobileAds.RequestRewardBasedVideo();
	}

	public bool IsVideoLoaded()
	{
		return mGooglMobileAds.IsVideoLoaded();
	}

	public void GemRateMovieFromSceneStage()
	{
		MyGameManager.GetIM().TouchDisable();
		mUnitAdScript.PlayUnityAdsMovie( 1 );
	}

	public void CoinRateToMovieFromSceneStage()
	{
		MyGameManager.GetIM().TouchDisable();
		mUnitAdScript.PlayUnityAdsMovie( 2 );
	}

	public void FreeGemToTapJoy()
	{
		MyGameManager.GetIM().TouchDisable();
		mInventionPlacement.ShowOfferwallPlacement();
	}

	public void WatchedVideo()
	{
		_Debug.Log( "In Shop : WatchedVideo - " );
		bShowFreeMovuePlay = false;
		bFreeMovieDelay = true;
		fFreeMovieCount = 15*60f;
		MyGameManager.GetGI().GetGameData.BinaryTimeFreeGemToMovie = System.DateTime.Now.ToBinary();
		MyGameManager.GetGI().AddGem(10);
		MyGameManager.GetGC().RefreshData();
		MyGameManager.GameSave();
		MyGameManager.GetIM().TouchEnable();
		MyGameManager.GA_LogEvent("InventionCity_Play", "Shop Scene", "Watched Video",1);
	}

	public void ResultGem()
	{
	}
	
	public void AddCoin(int iCoin)
	{
		ShopData shopdata = ShopTable.GetDataID(iCoin);
		if( shopdata != null )
		{
			// Row 0 is never bought here, so AddCoin(0) does nothing.
			if( iCoin != 0 )
			{
				// A purchase costs PayValue gems and grants ChargeValue coins. The coins, the UI
				// refresh and the save happen only if the gem spend succeeds; otherwise a message
				// box is shown.
				if( MyGameManager.GetGI().SpendGem((ulong)shopdata.PayValue) == true  )
				{
					MyGameManager.GetGI().AddCoin((ulong)shopdata.ChargeValue);
					MyGameManager.GetGC().RefreshData();

					MyGameManager.GameSave();
				}
				else
				{
					MyGameManager.GetGC().ShowMessageBox(1010, 55, 53 );
				}
			}
		}
	}
}
