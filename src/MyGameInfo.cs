/*
 * Holds the player's single in-memory GameData record and is the path through which the game reads
 * and changes coins, gems, lab slots, lab points, stage progress, crafted items, tutorial flags
 * and settings. Init must run first, because it builds the DES provider and resolves the
 * persistent data folder that every load and save uses. Loading through AccountFileLoad or
 * OldFileLoad decrypts a file, deserializes its XML into a new GameData and takes a lab-point
 * snapshot, or resets to defaults when no file exists. Saving serializes myGameData to XML,
 * encrypts it and writes it under _NewFileName, which switches between the guest file and an
 * account file. SpendGem, SpendCoin, OpenArea, StageClear and AllStageClear save at once, while
 * the other mutators only change memory and rely on a later GameInfoFileSave.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class MyGameInfo : Singleton<MyGameInfo> {

	/// <summary>
	/// Folder set by Init from Application.persistentDataPath; the file names below begin with '/'
	/// and are concatenated to it with no separator added.
	/// </summary>
	string _FileLocation;
	/// <summary>
	/// Legacy save name, read by OldFileLoad and removed by DeleteOldFile; nothing changes it after
	/// Init.
	/// </summary>
	string _FileName;
	/// <summary>
	/// Name of the file DataSave writes; it flips between the guest file and an account-specific
	/// file as AccountGameInfoSave, AccountFileLoad and GameInfoFileSave run.
	/// </summary>
	string _NewFileName;

	/// <summary>
	/// Keeps the decrypted XML text from the last successful load.
	/// </summary>
	string strData;

	private readonly string SECRET_KEY = "12345678";
	/// <summary>
	/// Created in Init and shared by every encrypt and decrypt call, so a load or save before Init
	/// has no provider to work with.
	/// </summary>
	private DESCryptoServiceProvider mCryptoProvider;

	protected bool bLoadSaveFile;

	/// <summary>
	/// Set true by a load that finds no file and false by one that finds it.
	/// </summary>
	public bool bFirstSave;

	/// <summary>
	/// A default record exists before any load, so getters work early; loads and SetGameData
	/// replace this reference, so an object a caller took from GetGameData earlier is no longer the
	/// live one.
	/// </summary>
	GameData myGameData = new GameData();

	string m_Status = "Ready";

	string m_strTapjoyID = string.Empty;

	string OtherSavePath = string.Empty;



	//========== Point
	ulong LastLabPoint;

	public MyGameInfo()
	{
		
	}

	internal bool IsLoadSaveFile
	{
		set { bLoadSaveFile = value; }
		get { return bLoadSaveFile; }
	}

	/// <summary>
	/// Clears makeList, then adds the index of every true flag among the first 500 entries of
	/// MakeItemList; the array must hold at least 500 entries or the loop goes out of range.
	/// </summary>
	public void GetMakeItemList(ref List<int> makeList)
	{
		makeList.Clear();

		for (int i = 0; i < 500; i++)
		{
			if (myGameData.MakeItemList[i])
			{
				makeList.Add(i);
			}
		}
	}

	internal string Status
	{
		set { m_Status = value; }
		get { return m_Status; }
	}

	//게임데이타
	public GameData GetGameData{        get{ return myGameData;}    }

	/// <summary>
	/// Swaps in the whole record and logs it before and after; unlike the file loads, it does not
	/// refresh the lab-point snapshot.
	/// </summary>
	public void SetGameData(GameData pData)
	{
		pData.DebugLog();
		myGameData = pData;
		myGameData.DebugLog();
	}

	public string TapJoyID
	{
		set { m_strTapjoyID = value; }
		get { return m_strTapjoyID; }
	}

	public void Awake()
	{
	}

	public void Init()
	{
		//file저장
		mCryptoProvider = new DESCryptoServiceProvider();
		// DES takes an 8-byte key and IV, so the key string's ASCII bytes must be exactly eight
		// long; key and IV use the same bytes, and files written with this provider can only be
		// read back with the same setup.
		mCryptoProvider.Key = System.Text.Encoding.ASCII.GetBytes( SECRET_KEY );
		mCryptoProvider.IV  = System.Text.Encoding.ASCII.GetBytes( SECRET_KEY );

		_FileName = "/Innovator_2016_03_18_001";
		_NewFileName = "/Innovator_guest.dat";

		// Set on the default record only; a later load replaces myGameData with whatever name the
		// file held.
		myGameData.strSavedFileName = "Innovator_v102";

		_FileLocation = Application.persistentDataPath;

		DirectoryInfo saveDir = new DirectoryInfo( _FileLocation );
		
		// Creating the folder up front lets the first File.Open with FileMode.Create succeed.
		if( saveDir.Exists == false )
		{
			saveDir.Create();
		}

		
	}

	/// <summary>
	/// Redeems a typed code. Character 1 is a digit n that shifts the fields: position n+1 picks
	/// the reward type, n+2 is a digit value, n+3 a nonzero digit divisor and n+4 a lowercase
	/// letter giving a power of ten. The reward is value × 10^(letter − 'a') / divisor. Example:
	/// "A2xc35d" has n = 2, type 'c', value 3, divisor 5 and letter 'd', so 3 × 1000 / 5 = 600
	/// coins.
	/// </summary>
	public void CodeCheck(string strCode)
	{
		// Gives -1 when the code is shorter than two characters or character 1 is not a digit. The
		// check below rejects that, tests the length before any later index is read, and refuses a
		// zero divisor digit before the division happens.
		int iCodeSize = (strCode.Length > 1 && char.IsDigit(strCode[1])) ? (int)char.GetNumericValue(strCode[1]) : -1;

		// A code whose reward cannot be read is refused as an unknown code is.
		if (iCodeSize < 0 || strCode.Length < iCodeSize + 5 || !char.IsDigit(strCode[iCodeSize + 2]) || !char.IsDigit(strCode[iCodeSize + 3])
			|| char.GetNumericValue(strCode[iCodeSize + 3]) == 0 || strCode[iCodeSize + 4] < 'a' || strCode[iCodeSize + 4] > 'z')
		{
			MyGameManager.GetGC().ShowMessageBox(1007, 93, 96);
			MyGameManager.GetGC().HideCouponBlock();
			return;
		}

		// The type letter is not validated above; lowering it makes 'C', 'G' and 'S' work too, and
		// with n = 0 this reads the digit '0' itself, which matches no case.
		char cValueType = char.ToLower(strCode[1 + iCodeSize]);

		ulong iCodeValue = (ulong)char.GetNumericValue(strCode[iCodeSize + 2]);

		ulong iCodeDiv = (ulong)char.GetNumericValue(strCode[iCodeSize + 3]);

		ulong iDivSize = (ulong)strCode[iCodeSize + 4] - (ulong)'a';

		// Math.Pow returns a double that is cast back to a whole power of ten: 'a' gives 1 and 'c'
		// gives 100.
		ulong iDiv = (ulong)Math.Pow(10, iDivSize);

		// Multiplying first means integer division truncates only once: value 7, divisor 2 and
		// letter 'a' give 7 / 2 = 3.
		ulong iValue = (iCodeValue * iDiv) / iCodeDiv;

		bool bSuccess = false;

		switch (cValueType)
		{
			case 'c':
				// Coins and gems change only in memory here; this method does not save them.
				AddCoin(iValue);
				bSuccess = true;
				break;
			case 'g':
				AddGem(iValue);
				bSuccess = true;
				break;
			case 's':
				// StageClear splits this number into an area and a sub stage and saves the file
				// itself.
				StageClear((int)iValue);
				bSuccess = true;
				break;
		}

		_Debug.Log ("Code Check : Type : " + cValueType.ToString () + " - Value : " + iValue.ToString ());

		if (bSuccess)
		{
			_Debug.Log("Code Check : ShowMessageBox(Constants.Message_Code_Alret)");
			MyGameManager.GetGC().ShowMessageBox(1008, 93, 94);
			MyGameManager.GetGC().HideCouponBlock();
		}
		else
		{
			_Debug.Log("Code Check : ShowMessageBox(Constants.Message_Code_Alret)");
			MyGameManager.GetGC().ShowMessageBox(1007, 93, 96);
			MyGameManager.GetGC().HideCouponBlock();
		}
	}

	//Lab After.
	public bool IsOpenLab()
	{
		return myGameData.IsOpenLab();
	}

	public void LogSaveData()
	{
		myGameData.DebugLog();
	}

	public bool IsOpenOffice()
	{
		// The office counts as open once area 0 is marked Clear.
		return myGameData.StageUnLock[0].StageClearInfo == (int)Constants.Stage.Clear;
	}

	public int GetLabItemUnLockSize()
	{
		return myGameData.LabItemSize;
	}

	public SaveLaboratoryInfo GetLabItemData(int iIndex)
	{
		return myGameData.LabItemList[iIndex];
	}

	public void SetLabItem(int iIndex, int iID, long lStartTime)
	{
		myGameData.LabItemList[iIndex].ItemID = iID;
		myGameData.LabItemList[iIndex].BinaryStartTime = lStartTime;
	}

	public void UnEquipLabItem(int iIndex)
	{
		myGameData.LabItemList[iIndex].ItemID = 0;
		myGameData.LabItemList[iIndex].BinaryStartTime = 0;
	}

	/// <summary>
	/// Adds the Lab_Point of the recipe in every slot whose ItemID is positive, so empty (0) slots
	/// and -1 slots add nothing; an ID with no recipe is skipped.
	/// </summary>
	public ulong GetEquipLabPoint()
	{
		ulong iPoint = 0;

		for (int i = 0; i < myGameData.LabItemList.Length; i++)
		{
			if(myGameData.LabItemList[i].ItemID > 0)
			{
				RecipeData recipe = RecipeTable.GetDataID(myGameData.LabItemList[i].ItemID);

				if (recipe != null)
				{
					iPoint += recipe.Lab_Point;
				}
			}
		}
		return iPoint;
	}

	public bool IsInLabItem(int iID)
	{
		return myGameData.IsInLab(iID);
	}



	//Login
	public void LabItemRefresh(int iIndex, int iID, long lStartTime)
	{
		myGameData.LabItemList [iIndex].ItemID = iID;
		myGameData.LabItemList [iIndex].BinaryStartTime = lStartTime;
	}

	public string GetAccountName()
	{
		return myGameData.strAccountName;
	}

	public string GetNickName()
	{
		return myGameData.strNickName;
	}

	public void AddCoin(ulong iCoin)
	{
		myGameData.iMoney += iCoin;
	}

	public void SpandCoin(ulong iCoin)
	{
		myGameData.iMoney -= iCoin;
	}

	public ulong GetCoin()
	{
		return myGameData.iMoney;
	}

	public ulong GetGem()
	{
		return myGameData.iCash;
	}

	public void AddGem(ulong iGem)
	{
		myGameData.iCash += iGem;
	}

	public void CheckCurLabPoint()
	{
		// Reads the points through MyGameManager.GetGI() rather than myGameData. This is the only
		// place LastLabPoint changes, and both file loads call it so the snapshot matches the
		// loaded points.
		LastLabPoint = MyGameManager.GetGI().GetGameData.iLabPoint;
	}

	/// <summary>
	/// Stores the new lab points. When they have grown past one or more thresholds since the
	/// snapshot, it unlocks one inventor-level achievement for the highest threshold crossed,
	/// because the tests run from 300000 downward and the first match wins. Example: snapshot 900
	/// and new value 6000 cross 1000, 3000 and 5000; 5000 matches first, so iLevel = 2 and the
	/// event reports "Inventor Level3". Because of &lt;=, a snapshot sitting exactly on a threshold
	/// still counts as below it.
	/// </summary>
	public void SetLabPoint(ulong iLabPoint)
	{
		int iLevel = -1;

		if(iLabPoint > LastLabPoint)
		{
			if(LastLabPoint <= 300000 && iLabPoint >= 300000)
			{
				iLevel = 9;
			}
			else if (LastLabPoint <= 200000 && iLabPoint >= 200000)
			{
				iLevel = 8;
			}
			else if (LastLabPoint <= 150000 && iLabPoint >= 150000)
			{
				iLevel = 7;
			}
			else if (LastLabPoint <= 100000 && iLabPoint >= 100000)
			{
				iLevel = 6;
			}
			else if (LastLabPoint <= 50000 && iLabPoint >= 50000)
			{
				iLevel = 5;
			}
			else if (LastLabPoint <= 20000 && iLabPoint >= 20000)
			{
				iLevel = 4;
			}
			else if (LastLabPoint <= 10000 && iLabPoint >= 10000)
			{
				iLevel = 3;
			}
			else if (LastLabPoint <= 5000 && iLabPoint >= 5000)
			{
				iLevel = 2;
			}
			else if (LastLabPoint <= 3000 && iLabPoint >= 3000)
			{
				iLevel = 1;
			}
			else if (LastLabPoint <= 1000 && iLabPoint >= 1000)
			{
				iLevel = 0;
			}
		}

		// Stored whether or not a level was reached, including when the points went down.
		myGameData.iLabPoint = iLabPoint;

		if(iLevel >= 0)
		{
			// iLevel runs from 0 to 9 and indexes IncGameInventorLevel, so that array needs ten
			// entries.
			Singleton<MyServiceManager>.Instance.UnlockAchievement(InventionCity.GameIds.Achievements.IncGameInventorLevel[iLevel]);
			MyGameManager.GA_LogEvent ("InventionCity_Play", "Achievement Unlocked", "Inventor Level" + (iLevel + 1).ToString(), iLevel + 1);
		}
	}

	/// <summary>
	/// Checks the balance before subtracting, so the unsigned total cannot drop below zero, and
	/// saves only on success; when gems are short it returns false and changes nothing.
	/// </summary>
	public bool SpendGem(ulong spendGem)
	{
		if(myGameData.iCash >= spendGem)
		{
			myGameData.iCash -= spendGem;

			GameInfoFileSave();

			return true;
		}

		return false;
	}

	/// <summary>
	/// Applies SpendGem's rule to coins.
	/// </summary>
	public bool SpendCoin(ulong spendCoin)
	{
		if(myGameData.iMoney >= spendCoin)
		{
			myGameData.iMoney -= spendCoin;

			GameInfoFileSave();

			return true;
		}

		return false;
	}


	public int GetCurrentAreaID()
	{
		return myGameData.CurrentAreaID;
	}

	public void SetCurrentAreaID(int iAreaID)
	{
		myGameData.CurrentAreaID = iAreaID;
	}

	public int GetCurrentStageID()
	{
		return myGameData.CurrentStageID;
	}

	public int GetLastStageID()
	{
		return myGameData.LastStageID;
	}

	/// <summary>
	/// The area before NextAreaID; after ResetGameInfo, NextAreaID is 1, so this gives 0.
	/// </summary>
	public int GetLastAreaID()
	{
		return myGameData.NextAreaID - 1;
	}

	public int GetNextAreaID()
	{
		return myGameData.NextAreaID;
	}

	/// <summary>
	/// Returns the stored state value of one sub stage, not a bool.
	/// </summary>
	public int LockSubStage( int iMainStage, int iSubStage )
	{
		return myGameData.StageUnLock[iMainStage].SubStageClearInfo[iSubStage];
	}

	public SaveStageInfo GetStageInfo( int iIndex)
	{
		return myGameData.StageUnLock[iIndex];
	}

	//Lab Upgrade.
	public void CancelOpenItemSlot(int iID)
	{
		// The -1 written here differs from the 0 that OpenItemSlot and UnEquipLabItem write;
		// GetEquipLabPoint skips both.
		myGameData.LabItemList[iID].ItemID = -1;
		myGameData.LabItemList[iID].BinaryStartTime = 0;
	}

	/// <summary>
	/// Buys a lab slot with gems. With enough gems it plays the spend sound, deducts the price,
	/// marks the slot empty with ItemID 0 and grows LabItemSize by one; unlike SpendGem it does not
	/// save.
	/// </summary>
	public bool OpenItemSlot(int iID, ulong iPrice)
	{
		if (iPrice <= myGameData.iCash)
		{
			SoundManager.Instance.Play_Effect_Sound("SpendCoin");
			
			myGameData.iCash -= iPrice;
			myGameData.LabItemList[iID].ItemID = 0;
			myGameData.LabItemList[iID].BinaryStartTime = 0;

			myGameData.LabItemSize += 1;

			return true;
		}
		
		return false;
	}

	//Next Area Check..
	public bool CheckNextAreaLock()
	{
		// Returns false once NextAreaID has run past the area table. Otherwise it is true only
		// while the area before it is Clear and the next area is still Lock, the state NextStage
		// leaves after an area is finished; for example, NextAreaID 3 needs area 2 Clear and area
		// 3 Lock.
		if(myGameData.NextAreaID >= AreaTable.GetTableCount())
		{
			return false;
		}

		return ( myGameData.StageUnLock[myGameData.NextAreaID - 1].StageClearInfo == (int)Constants.Stage.Clear && myGameData.StageUnLock[myGameData.NextAreaID].StageClearInfo ==  (int)Constants.Stage.Lock );
	}

	public void OpenArea(int iAreaID)
	{
		// Starts the area and its first sub stage, makes it current and saves at the end.
		myGameData.StageUnLock [iAreaID].StageClearInfo = (int)Constants.Stage.Start;
		myGameData.StageUnLock [iAreaID].SubStageClearInfo [0] = (int)Constants.Stage.Start;

		myGameData.CurrentAreaID = iAreaID;
		myGameData.CurrentStageID = 0;

		//Next Check..
		int nextID = iAreaID + 1;
		// Using <= lets NextAreaID equal the area count, one past the last index, and
		// CheckNextAreaLock then returns false.
		if (nextID <= AreaTable.GetTableCount()) {
			myGameData.NextAreaID = nextID;
		}

		GameInfoFileSave();
	}

	public void ReadyNextArea(int iAreaID)
	{
		// Moves the area to Unlock and clears its start time without saving.
		myGameData.StageUnLock[iAreaID].StageClearInfo = (int)Constants.Stage.Unlock;
		myGameData.StageUnLock[iAreaID].BinaryStartTime = 0;
	}


	/// <summary>
	/// Advances progress after the current sub stage is won. It returns 0 when that sub stage was
	/// already past Start, changing nothing; 1 when play moves to the next sub stage; and 2 when it
	/// was the area's last sub stage and the whole area became Clear. bShowTutorial is set only
	/// when area 0 is finished.
	/// </summary>
	public int NextStage(ref bool bShowTutorial)
	{
		int iValue = 0;		
		bShowTutorial = false;
		//다음 스테이지 언락
		if (myGameData.StageUnLock [myGameData.CurrentAreaID].SubStageClearInfo [myGameData.CurrentStageID] <= (int)Constants.Stage.Start) {
			myGameData.StageUnLock [myGameData.CurrentAreaID].SubStageClearInfo [myGameData.CurrentStageID] = (int)Constants.Stage.Clear;
			int nextID = myGameData.CurrentStageID + 1;

			//다음 지역 언락 -> 스테이지는 한 지역에서 5번 발생함.
			if (nextID >= StageTable.GetStageCount (myGameData.CurrentAreaID)) {	//마지막 서브 스테이지
				myGameData.StageUnLock [myGameData.CurrentAreaID].StageClearInfo = (int)Constants.Stage.Clear;

				if(myGameData.CurrentAreaID == 0 )
				{
					bShowTutorial =true;
				}

				Singleton<MyServiceManager>.Instance.UnlockAchievement(InventionCity.GameIds.Achievements.IncGameAreaClear[myGameData.CurrentAreaID]);

				MyGameManager.GA_LogEvent ("InventionCity_Play", "Achievement Unlocked", "Area" + (myGameData.CurrentAreaID + 1).ToString(), myGameData.CurrentAreaID + 1);
				//다음 지역

				//Next Check..
				int nextAreaID = myGameData.CurrentAreaID + 1;
				// A following area in the table becomes NextAreaID in the Lock state, with the
				// current time stamped as its start and LastStageID reset to 0; after the last
				// area, none of this is changed.
				if (nextAreaID < AreaTable.GetTableCount()) {
					myGameData.NextAreaID = nextAreaID;
					myGameData.LastStageID = 0;
					myGameData.StageUnLock [nextAreaID].StageClearInfo = (int)Constants.Stage.Lock;
					myGameData.StageUnLock [nextAreaID].BinaryStartTime = DateTime.Now.ToBinary ();
				}

				//			Next Main Area
				iValue = 2;
			} else {
				// CurrentStageID moves before the write, so the next sub stage becomes Start
				// rather than the one just cleared. Example: clearing sub stage 1 of a five-stage
				// area sets sub stage 2 to Start and returns 1.
				myGameData.CurrentStageID++;
				myGameData.StageUnLock [myGameData.CurrentAreaID].SubStageClearInfo [myGameData.CurrentStageID] = (int)Constants.Stage.Start;
				myGameData.LastStageID = myGameData.CurrentStageID;
				//Next Sub Stage
				iValue = 1;
			}
		}

		return iValue;
	}

	public int GetClearCount()
	{
		return myGameData.GetClearCount();
	}

	public bool OpenNextArea()
	{
		// True once at least UnLockTime seconds have passed since the stored next-area start time;
		// it uses the same arithmetic as CheckNextArea.
		long unLockTime = (long)AreaTable.GetDataID(myGameData.NextAreaID).UnLockTime;
		TimeSpan diffTime = DateTime.Now - DateTime.FromBinary( myGameData.GetNextAreaStartTime() );

		long remainingTime = unLockTime - (long)diffTime.TotalSeconds;

		if (remainingTime <= 0)
		{
			return true;
		}

		return false;
	}

	public long CheckNextArea()
	{
		// Seconds left before the next area opens: UnLockTime minus whole seconds elapsed. With
		// UnLockTime 3600 and 1000 s elapsed this gives 2600, and it goes negative once the time
		// has passed. A start time of 0 decodes to DateTime.MinValue, so the area counts as open
		// at once.
		long unLockTime = (long)AreaTable.GetDataID(myGameData.NextAreaID).UnLockTime;
		TimeSpan diffTime = DateTime.Now - DateTime.FromBinary( myGameData.GetNextAreaStartTime() );
		long remainingTime = unLockTime - (long)diffTime.TotalSeconds;
		return remainingTime;
	}

	public bool IsNextArea(int iAreaID)
	{
		return myGameData.NextAreaID == iAreaID;
	}

	public bool StageIsPlaying(int iAreaID)
	{
		// True if any sub stage of the area, up to the StageTable count, is at or above Start in
		// the enum's integer order.
		int size = StageTable.GetStageCount(iAreaID);
		for (int i = 0; i < size; i++)
		{
			if(myGameData.StageUnLock[iAreaID].SubStageClearInfo[i] >= (int)Constants.Stage.Start)
			{
				return true;
			}
		}
		return false;
	}


	//MakeItem List
	public void AddMakeItem(int iID)
	{
		// Repeat calls return early, so iMakeItemSize grows only the first time an ID is flagged.
		if (myGameData.MakeItemList[iID])
		{
			return;
		}

		myGameData.MakeItemList[iID] = true;
		myGameData.iMakeItemSize++;
	}

	public bool AlreadyHasItem(int iID)
	{
		return myGameData.AlreadyHasItem(iID);
	}
	
	//========================tutorial
	public int WasDoneTutorial()
	{
		return myGameData.tutorial;
	}

	public int WasDoneOfficeTutorial()
	{
		return myGameData.OfficeTutorial;
	}

	public void DoneTutorial()
	{
		myGameData.tutorial = 1;
	}
	//tutorial after..
	public void DoneTutorialOffice()
	{
		myGameData.OfficeTutorial = (int)Constants.Tutorial.Clear;
	}

	public void SetLanguage(int iLanguage)
	{
		myGameData.Language = iLanguage;
		// Marks that the player has chosen a language; ResetGameInfo sets this back to 0.
		myGameData.SelectedLanguage = 1;
	}

	public int SelectedLanguage()
	{
		return myGameData.SelectedLanguage;
	}

	public int GetLanguage()
	{
		return myGameData.Language;
	}

	public int GetBGM()
	{
		return myGameData.BGM;
	}

	public void SetBGM(int iBgm)
	{
		myGameData.BGM = iBgm;
	}

	public int GetSound()
	{
		return myGameData.Sound;
	}
	
	public void SetSound(int iSound)
	{
		myGameData.Sound = iSound;
	}

	public void CheckBGM()
	{
		// Toggles the music flag: 1 becomes 0, and any other value, not only 0, becomes 1.
		if(myGameData.BGM == 1)
		{
			myGameData.BGM = 0;
		}
		else
		{
			myGameData.BGM = 1;
		}
	}

	public void CheckSound()
	{
		// Applies the same toggle as CheckBGM to sound.
		if(myGameData.Sound == 1)
		{
			myGameData.Sound = 0;
		}
		else
		{
			myGameData.Sound = 1;
		}
	}

	void AllStageClear()
	{
		// Rebuilds the record as fully finished. After GameData.Init it marks areas 0 to 9 and
		// their five sub stages Clear, places progress on area 9 sub stage 4 with NextAreaID 10,
		// flags every item StageGroupTable lists as crafted, and saves. The fixed indexes need
		// StageUnLock to hold ten areas of at least five sub stages each.
		myGameData.Init();

		//Tutorial
		myGameData.tutorial = 1;

		#region Stage
		myGameData.StageUnLock[0].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[0].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[0].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[0].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[0].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[0].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[1].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[1].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[1].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[1].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[1].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[1].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[2].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[2].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[2].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[2].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[2].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[2].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[3].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[3].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[3].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[3].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[3].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[3].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[4].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[4].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[4].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[4].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[4].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[4].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[5].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[5].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[5].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[5].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[5].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[5].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[6].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[6].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[6].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[6].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[6].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[6].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[7].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[7].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[7].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[7].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[7].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[7].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[8].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[8].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[8].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[8].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[8].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[8].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.StageUnLock[9].StageClearInfo = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[9].SubStageClearInfo[0] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[9].SubStageClearInfo[1] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[9].SubStageClearInfo[2] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[9].SubStageClearInfo[3] = (int)Constants.Stage.Clear;
		myGameData.StageUnLock[9].SubStageClearInfo[4] = (int)Constants.Stage.Clear;

		myGameData.CurrentAreaID = 9;
		myGameData.CurrentStageID = 4;
		myGameData.NextAreaID = 10;
		myGameData.LastStageID = 4;

		List<StageGroupData> makeList = new List<StageGroupData>();
		StageGroupTable.GetItemList(ref makeList);

		for (int i = 0; i < makeList.Count; i++)
		{
			AddMakeItem(makeList[i].ObjectID);
		}
		#endregion

		GameInfoFileSave();
	}

	void StageClear(int iStage)
	{
		// Jumps progress to a flat stage number with five sub stages per area: iStage 12 gives
		// area 2, sub stage 2. Areas before it become fully Clear, the tutorial is marked done,
		// and from area 1 on the office tutorial is marked done too.
		int iArea = iStage / 5;
		int iSubStage = iStage % 5;

		myGameData.tutorial = 1;

		if(iArea >= 1)
		{
			myGameData.OfficeTutorial = (int)Constants.Tutorial.Clear;
		}

		//이전 지역 클리어 조정
		for (int i = 0; i < iArea; i++) {
			myGameData.StageUnLock [i].StageClearInfo = (int)Constants.Stage.Clear;
			myGameData.StageUnLock [i].SubStageClearInfo [0] = (int)Constants.Stage.Clear;
			myGameData.StageUnLock [i].SubStageClearInfo [1] = (int)Constants.Stage.Clear;
			myGameData.StageUnLock [i].SubStageClearInfo [2] = (int)Constants.Stage.Clear;
			myGameData.StageUnLock [i].SubStageClearInfo [3] = (int)Constants.Stage.Clear;
			myGameData.StageUnLock [i].SubStageClearInfo [4] = (int)Constants.Stage.Clear;
		}

		//입력한지역이 마지막 스테이지일 경우  현재 스테이지 버그 튜토리얼출력을 위해 조정
		if(iArea > 9)
		{
			// Numbers past area 9 (iStage 50 and up) take the same finished position as
			// AllStageClear instead of indexing StageUnLock out of range.
			myGameData.CurrentAreaID = 9;
			myGameData.CurrentStageID = 4;
			myGameData.NextAreaID = 10;
			myGameData.LastStageID = 4;
		}
		//해당 지역 
		else if(myGameData.StageUnLock[iArea].StageClearInfo != (int)Constants.Stage.Clear)
		{
			// An area already Clear is left as it is. Otherwise, for iStage 12, sub stages 0 and 1
			// become Clear, 2 to 4 become Lock unless already Clear, then sub stage 2 becomes
			// Start and the current position moves there.
			myGameData.StageUnLock [iArea].StageClearInfo = (int)Constants.Stage.Start;

			for (int i = 0; i < 5; i++) {
				//이전 스테이지
				if(i < iSubStage)
				{
					myGameData.StageUnLock[iArea].SubStageClearInfo[i] = (int)Constants.Stage.Clear;
				}
				else
				{
					if(myGameData.StageUnLock[iArea].SubStageClearInfo[i] != (int)Constants.Stage.Clear)
					{
						myGameData.StageUnLock[iArea].SubStageClearInfo[i] = (int)Constants.Stage.Lock;
					}
				}
			}

			//해당 스테이지
			if(myGameData.StageUnLock[iArea].SubStageClearInfo[iSubStage] != (int)Constants.Stage.Clear)
			{
				myGameData.StageUnLock[iArea].SubStageClearInfo[iSubStage] = (int)Constants.Stage.Start;
				myGameData.CurrentAreaID = iArea;
				myGameData.CurrentStageID = iSubStage;
				myGameData.NextAreaID = iArea + 1;
				myGameData.LastStageID = iSubStage;
			}
		}

		//make list
		List<StageGroupData> makeList = new List<StageGroupData>();

		// Crafted flags come from every stage before iStage on the same flat numbering, keeping
		// only objects with Type 1 or higher; for iStage 12 that covers stages 0 to 11.
		for (int i = 0; i < iStage; i++)
		{
			makeList.Clear();
			StageGroupTable.GetStageObjectList(i, ref makeList);
			for (int j = 0; j < makeList.Count; j++)
			{
				if (makeList[j].Type >= 1)
				{
					AddMakeItem(makeList[j].ObjectID);
				}
			}
		}

		GameInfoFileSave();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnGUI()
	{
	}

	public void GameInfoFileSave()
	{
		_Debug.Log ("GameInfoFIleSave");

		// Without an authenticated service login, every save goes to the guest file, and the
		// account and nick names are overwritten with guest values before writing; when logged in,
		// it writes to whatever _NewFileName holds.
		if(Singleton<MyServiceManager>.Instance.IsAuthenticate == false)
		{
			_NewFileName = "/Innovator_guest.dat";
			// GetGameData returns myGameData, so this line and the next set the same field.
			GetGameData.strAccountName = "guest";
			myGameData.strAccountName = "guest";
			myGameData.strNickName = "Load_None";
		}
		//Save
		DataSave (_NewFileName);
	}

	public void AccountGameInfoSave(string strAccountName)
	{	
		// Points the save target at this account's file and writes it; while authenticated, later
		// GameInfoFileSave calls keep using that file.
		_NewFileName = "/Innovator_" + strAccountName + ".dat";

		DataSave (_NewFileName);
	}

	public void SaveWithCloud()
	{
		// Writes the local file first, then asks the service manager for a cloud save.
		GameInfoFileSave ();
		SaveCloud ();
	}

	public void SaveCloud()
	{
		Singleton<MyServiceManager>.Instance.SaveToCloud ();
	}

	public bool AccountFileLoad(string strAccountName)
	{
		// Loads the account's file if it exists, replacing myGameData and refreshing the lab-point
		// snapshot, and returns false. With no file it resets to defaults under guest names,
		// points _NewFileName back to the guest file and returns true, so the next save writes the
		// guest file.
		bool bNewFile = false;

			_NewFileName = "/Innovator_" + strAccountName + ".dat";
			_Debug.Log ("File Path : " + _FileLocation + _NewFileName);

			FileInfo saveFile = new FileInfo( _FileLocation + _NewFileName );
			
			if( saveFile.Exists )
			{
				bFirstSave = false;
				
				string strXml = LoadXmlFromEncryptFile(_FileLocation + _NewFileName, mCryptoProvider);

				strData = strXml;
				
				myGameData = (GameData)DeserializeObject(strData);

			_Debug.Log ("File load success... file Length ( " + strXml.Length.ToString () + " )");
				
				CheckCurLabPoint();
			}
			else
			{
				//Service Login Completion
				_Debug.Log("New File Save on First ...  : Account - " + strAccountName);
				bNewFile = true;
				bFirstSave = true;
				ResetGameInfo();
				myGameData.strAccountName = "guest";
				myGameData.strNickName = "Load_None";
				_NewFileName = "/Innovator_guest.dat";
			}

		return bNewFile;
	}

	public bool OldFileLoad()
	{
		// Works like AccountFileLoad but reads the legacy _FileName, and when no file exists it
		// leaves _NewFileName unchanged.
		bool bNewFile = false;
		_Debug.Log ("File Path : " + _FileLocation + _FileName);
		
		FileInfo saveFile = new FileInfo( _FileLocation + _FileName );
		
		if( saveFile.Exists )
		{
			bFirstSave = false;
			
			string strXml = LoadXmlFromEncryptFile(_FileLocation + _FileName, mCryptoProvider);
			
			strData = strXml;
			
			myGameData = (GameData)DeserializeObject(strData);
			
			_Debug.Log ("File load success... file Length ( " + strXml.Length.ToString () + " )");
			
			CheckCurLabPoint();
		}
		else
		{
			//Service Login Completion
			_Debug.Log("New File Save on First ...");
			bNewFile = true;
			bFirstSave = true;
			ResetGameInfo();
			myGameData.strAccountName = "guest";
			myGameData.strNickName = "Load_None";
		}

		return bNewFile;
	}

	public void ResetGameInfo()
	{
		// After GameData.Reset it sets the starting state: zero currencies, points and lab slots,
		// sound and music on, no language chosen, tutorials not done, area 0 and its first sub
		// stage at Start, area 1 at Lock, and position at area 0 with NextAreaID 1. Nothing is
		// saved here.
		myGameData.Reset ();
		myGameData.iMoney = 0;
		myGameData.iCash = 0;
		myGameData.iLabPoint = 0;
		myGameData.LabItemSize = 0;
		myGameData.Sound = 1;
		myGameData.BGM = 1;
		myGameData.SelectedLanguage = 0;
		myGameData.Language = 0;
		myGameData.tutorial = 0;
		myGameData.OfficeTutorial = 0;
		myGameData.StageUnLock [1].StageClearInfo = (int)Constants.Stage.Lock;
		myGameData.StageUnLock [0].StageClearInfo = (int)Constants.Stage.Start;
		myGameData.StageUnLock [0].SubStageClearInfo [0] = (int)Constants.Stage.Start;
		myGameData.StageUnLock [0].BinaryStartTime = 0;
		myGameData.CurrentAreaID = 0;		//current area
		myGameData.NextAreaID = 1;			//next area
		myGameData.CurrentStageID = 0;		//current stage
		myGameData.LastStageID = 0;			//sub stage(next area start stageid)

		myGameData.iMakeItemSize = 0;
	}

	void DataSave(string strFileName)
	{
		SerializeEncryptObject(_FileLocation + strFileName, myGameData, typeof(GameData), mCryptoProvider);
	}

	public void DeleteOldFile()
	{
		// File.Delete does not throw when the file is missing, so this can run whether or not a
		// legacy save exists.
		File.Delete (_FileLocation + _FileName);
	}

	public void DeleteGuestFile()
	{
		File.Delete (_FileLocation + "/Innovator_guest.dat");
	}

	/// <summary>
	/// Writes obj as XML through StreamWriter, CryptoStream and FileStream, so the text is UTF-8
	/// encoded and then encrypted with the given provider. FileMode.Create truncates any existing
	/// file first, and a serialization error is only logged, so the file can be left short.
	/// </summary>
	private static void SerializeEncryptObject(string path, object obj, Type type,  SymmetricAlgorithm key)
	{
		_Debug.Log("Save Path : " + path);
		using (FileStream fileStream = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
		{

			using (CryptoStream cryptoStream = new CryptoStream(fileStream, key.CreateEncryptor(), CryptoStreamMode.Write))
			{
				using (StreamWriter _stream = new StreamWriter(cryptoStream, Encoding.UTF8))
				{
					try
					{
						XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
						// Mapping an empty prefix to an empty namespace keeps XmlSerializer from
						// adding the xsi and xsd declarations to the root element.
						ns.Add( string.Empty, string.Empty );

						XmlSerializer xmlSerializer = new XmlSerializer( type );

						xmlSerializer.Serialize(_stream, obj, ns );
						_Debug.Log("File Serializer ... ");
					}
					catch(Exception e)
					{
						_Debug.LogWarning( e.ToString( ) );
					}
					finally
					{
						// Closing the writer flushes the CryptoStream so its final padded block
						// reaches the file; the using blocks dispose the streams again afterwards.
						_stream.Close();
						cryptoStream.Close();
						fileStream.Close();
					}
				}
			}

		}
	}

	/// <summary>
	/// Decrypts the whole file and returns its UTF-8 text; a read or decrypt error is logged and an
	/// empty string is returned. File.Open throws on a missing file, and both loaders check
	/// FileInfo.Exists before calling this.
	/// </summary>
	private static string LoadXmlFromEncryptFile(string _filePath, SymmetricAlgorithm key)
	{
		
		using (FileStream fileStream = File.Open(_filePath, FileMode.Open))
		{
			
			using (CryptoStream cryptoStream = new CryptoStream(fileStream, key.CreateDecryptor(), CryptoStreamMode.Read))
			{
				using (StreamReader xmlFile = new StreamReader(cryptoStream, System.Text.Encoding.UTF8))
				{
					try{
						return xmlFile.ReadToEnd();
					} 
					catch (Exception e) {
						_Debug.LogWarning(e.ToString());
					}
					finally
					{
						xmlFile.Close();
						cryptoStream.Close();
						fileStream.Close();
					}
				}
			}
			
		}

		return string.Empty;
	}

	/// <summary>
	/// Serializes to an in-memory UTF-8 XML string with a GameData serializer whatever pObject's
	/// type, so pObject must be a GameData.
	/// </summary>
	public string SerializeObject(object pObject)
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = null;

		xs = new XmlSerializer(typeof(GameData));


		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	public object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xs = null;

		// Parses XML text back into a GameData, which callers cast. An empty string, as
		// LoadXmlFromEncryptFile returns on failure, makes Deserialize throw.
		xs = new XmlSerializer(typeof(GameData));
		


		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlReader = new XmlTextReader(memoryStream);
		// With no resolver, the reader does not fetch external DTDs or entities named in the text.
		xmlReader.XmlResolver = null;
		return xs.Deserialize(xmlReader);
	}
	
	private string UTF8ByteArrayToString(byte[] characters)
	{
		
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetString(characters);
	}
	
	private byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetBytes(pXmlString);
	}
}
