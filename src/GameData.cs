/*
 * Holds the serializable save state: account and currency fields, settings, progress IDs, and
 * fixed arrays of 100 stage records, 100 lab slots and 500 item flags. Both constructors call
 * Init, which fills every slot with a new object, marks each lab slot empty with ItemID -1 and
 * clears the item flags. Reset does the same to an existing instance. The query methods index
 * these arrays directly, so IDs must fall within their sizes. NewGameData adds a version string
 * and a coupon array, and SaveCurStageInfo tracks the area and stage currently loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewGameData : GameData
{
	public string strVersion = CurrentBundleVersion.version;
	/// <summary>
	/// Init does not touch this array, so its entries stay null until assigned.
	/// </summary>
	public CouponInfo[] listCouponInfo = new CouponInfo[100];

	public NewGameData() { Init(); }
}

[Serializable]
public class GameData
{
	public string strAccountName;
	public string strNickName;
	public string strSavedFileName;

	public ulong iCash;
	public ulong iMoney;
	public ulong iLabPoint;

	public int SelectedLanguage;
	public int Language;
	public int Sound;
	public int BGM;

	public int tutorial;
	public int OfficeTutorial;

	public int CurrentAreaID;
	public int CurrentStageID;
	public int LastStageID;
	public int NextAreaID;
	public int StageSize;

	public int LabItemSize;
	public int iMakeItemSize;

	public long BinaryTimeFreeGemToMovie;

	public SaveStageInfo[] StageUnLock = new SaveStageInfo[100];
	public SaveLaboratoryInfo[] LabItemList = new SaveLaboratoryInfo[100];
	public bool[] MakeItemList = new bool[500];

	public GameData() { Init(); }

	public void Reset()
	{
		for(int i = 0; i<100; i++)
		{
			StageUnLock[i] = null;
			StageUnLock[i] = new SaveStageInfo();

			LabItemList[i] = null;
			LabItemList[i] = new SaveLaboratoryInfo();
			// -1 marks an empty lab slot and IsInLab skips negative IDs. The SaveLaboratoryInfo
			// constructor on its own leaves ItemID at 0.
			LabItemList[i].ItemID = -1;
		}

		for (int i = 0; i<500; i++)
			MakeItemList[i] = false;

		BinaryTimeFreeGemToMovie = 0;
	}

	public void Init()
	{
		for(int i = 0; i<100; i++)
		{
			StageUnLock[i] = new SaveStageInfo();			
			LabItemList[i] = new SaveLaboratoryInfo();
			LabItemList[i].ItemID = -1;
		}

		for (int i = 0; i<500; i++)
			MakeItemList[i] = false;

		BinaryTimeFreeGemToMovie = 0;
	}

	public bool AlreadyHasItem( int iID )
	{
		// iID must lie between 0 and 499.
		return MakeItemList[iID];
	}

	public long GetNextAreaStartTime()
	{
		return StageUnLock[NextAreaID].BinaryStartTime;
	}

	public int GetClearCount()
	{
		int iCount = 0;

		// Counts only the first ten stage records. If records 0, 3 and 9 are Clear, the result is
		// 3 whatever the later records hold.
		for(int i = 0; i<10; i++)
		{
			if(StageUnLock[i].StageClearInfo == (int)Constants.Stage.Clear)
				iCount++;
		}

		return iCount;
	}

	public bool IsInLab(int iID)
	{
		for(int i = 0; i<LabItemList.Length; i++)
		{
			if(LabItemList[i].ItemID < 0) continue;
			if(LabItemList[i].ItemID == iID)
				return true;
		}

		return false;
	}

	public bool IsOpenLab()
	{
		// The lab counts as open once stage record 9, the last one GetClearCount checks, is Clear.
		return (StageUnLock[9].StageClearInfo == (int)Constants.Stage.Clear);
	}

	public void DebugLog()
	{
		// Prints nothing unless the debug flag is set.
		if(!_Debug.bDebug) return;

		_Debug.Log("-------------------------------------------------");
		_Debug.Log("Account Name : " + strAccountName );
		_Debug.Log("Nick Name : " + strNickName );
		_Debug.Log("Saved File Name : " + strSavedFileName );
		_Debug.Log("Gem : " + iCash.ToString() );
		_Debug.Log("Game Money : " + iMoney.ToString() );
		_Debug.Log("Lab Point : " + iLabPoint.ToString() );
		_Debug.Log("Selected Language : " + SelectedLanguage.ToString() );
		_Debug.Log("Language : " + Language.ToString() );
		
		_Debug.Log("CurrentAreaID : " + CurrentAreaID.ToString() );
		_Debug.Log("CurrentStageID : " + CurrentStageID.ToString() );
		_Debug.Log("LastStageID : " + LastStageID.ToString() );
		_Debug.Log("NextAreaID : " + NextAreaID.ToString() );
		_Debug.Log("StageSize : " + StageSize.ToString() );

		_Debug.Log("LabItemSize : " + LabItemSize.ToString() );
		_Debug.Log("iMakeItemSize : " + iMakeItemSize.ToString() );
		_Debug.Log("-------------------------------------------------");
	}

}

public class MyStageInfo
{
	
}

[Serializable]
public class SaveStageInfo
{
	public int StageClearInfo;
	public long BinaryStartTime;
	public int[] SubStageClearInfo = new int[10];

	public SaveStageInfo( )
	{
		for(int i = 0; i<10; i++)
			SubStageClearInfo[i] = 0;

		StageClearInfo = 0;
		BinaryStartTime = 0;
	}

	public int StageStatus( )
	{
		return this.StageClearInfo;
	}
}

[Serializable]
public  class SaveLaboratoryInfo
{
	public int ItemID;
	public long BinaryStartTime;

	public SaveLaboratoryInfo()
	{
		ItemID = 0;
		BinaryStartTime = 0;
	}
}

public class StageItemInfo
{
	public int ItemID;
	public int NameID;
	public int CategoryID;
	public int ItemType;
	public bool HasItem;
	public int Reward;
	public string strPrefabName;
	public GameObject ScreenItem;
};

public class SaveCurStageInfo
{
	public int iCurArea;
	public int iCurStage;

	public List<StageItemInfo> stageQuestItem = new List<StageItemInfo>();

	public SaveCurStageInfo()
	{
		stageQuestItem.Clear();
		iCurArea = -1;
		iCurStage = -1;
	}

	/// <summary>
	/// Returns 0 while nothing is recorded (either ID negative, as after construction), 1 when the
	/// requested stage or area differs, and 2 when both match. For example, current (2,5) asked for
	/// (2,6) gives 1.
	/// </summary>
	public int CheckReLoad(int iArea, int iStage)
	{
		if(iCurStage < 0 || iCurArea < 0) return 0;
		if(iCurStage != iStage) return 1;
		if(iCurArea != iArea) return 1;
		return 2;
	}
};
