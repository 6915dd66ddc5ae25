/*
 * Runs the game's screen flow and shared state from one MonoBehaviour. The integer GameMode
 * records which screen is showing: 100 is the main menu, 101 lab, 102 shop, 103 book, 104 office
 * and 105 story play. SelectScene switches screens by closing popups, tearing down the old screen,
 * activating the target scene objects through an Init helper and only then storing the new mode.
 * Update maps the Android Home key to a save or a tutorial rollback, and maps Escape to a back
 * step chosen by GameMode. Several flows need a set order: OpenBook must set iBackMenu before
 * RegistItem acts, SaveTempStageInfo must run before InitNewStoryMode, and TutorialOfficeStart
 * takes the currency snapshot that TutorialOfficeCancel restores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class GameController : MonoBehaviour {
	
	public SceneStage StageScene;
	
	
	/// <summary>
	/// Current screen code. SelectScene compares against it to ignore a reselect of the same
	/// screen, and Update picks the Escape action from it. Reset sets 50, which matches no teardown
	/// case, so the first switch after a reset tears nothing down.
	/// </summary>
	public int GameMode;
	
	protected List<GameObject> StageDataList = new List<GameObject>();
	
	public SceneTitle TitleScene;
	public SceneMain MainScene;
	public SceneGame GameScene;
	public SceneLab LabScene;
	public SceneShop ShopScene;
	public SceneBook BookScene;
	public SceneOffice OfficeScene;
	public SceneTutorial TutorialScene;
	public SceneGameTutorial GameTutorialScene;
	
	public OptionPopup mOptionPopup;
	public MessagePopup mMessagePopup;
	public OfficeMessagePopup mOfficeMessagePopup;
	
	public MessagePopupAlertLab mAlertLab;
	public MessagePopupAlertOffice mAlertOffice;
	public MessagePopupAlertLabOpen mLabOpen;
	
	public MessageUseGuestDataPopup mUseGuestDataPopup;
	public MessageSaveCloudDataPopup mSaveCloudDataPopup;
	public MessageLoadCloudDataPopup mLoadCloudDataPopup;
	
	public CouponPopup mCouponPopup;
	public CouponChecker pCouponChecker;
	public GameObject mCouponCheckLock;
	
	public BackController mBackController;
	
	public Text myGold;
	public Text myGem;
	
	public GameObject Talk_balloon_L;
	public GameObject Talk_balloon_R;
	
	/// <summary>
	/// Set to 1 by OpenBook while the book is being used to pick an item for an office slot. Every
	/// SelectScene call sets it to -1. While it is 1, requests to enter the book are refused and
	/// RegistItem is allowed to act.
	/// </summary>
	private int iBackMenu = 0; // 0:none 1:lab
	/// <summary>
	/// Slot chosen in OpenBook that RegistItem writes into. Reset, RegistItem and
	/// TutorialOfficeSelectItem clear it.
	/// </summary>
	private LabItem pSelectedLabItem;
	
	/// <summary>
	/// Set on entering lab play or story play. Scene switches and Reset clear it.
	/// </summary>
	private bool bPlayGame = false;
	/// <summary>
	/// Records which track was last started, so PlayLobbyBGM and PlayGameBGM do not restart the
	/// music that is already playing unless forced.
	/// </summary>
	private bool bBGMLobby = false;
	
	/// <summary>
	/// Set once the office tutorial's gain step has run. TutorialOfficeCancel then calls
	/// GainLabItem on the tutorial slot again before it restores currency.
	/// </summary>
	private bool bCheckTutorialGainCoin = false;
	
	/// <summary>
	/// Snapshot of money and cash taken by TutorialOfficeStart and written back by
	/// TutorialOfficeCancel, so a cancelled office tutorial leaves both balances as they were when
	/// it began.
	/// </summary>
	private ulong iCoin = 0;
	private ulong iGem = 0;
	
	/// <summary>
	/// Reward multiplier for the next NextStage call. It is 1 normally and 3 after
	/// WatchedVideoInSceneStage. NextStage and Reset return it to 1, so one video boosts only one
	/// stage result.
	/// </summary>
	private int WatchVideoValue = 1;

	/// <summary>
	/// Stage selection kept by SaveTempStageInfo until InitNewStoryMode uses it. If nothing was
	/// saved, all three stay 0.
	/// </summary>
	private int iTempStageGroupID = 0;
	private int iTempAreaID = 0;
	private int iTempSubStageID = 0;

	/// LIST FOR SUB STAGE


	protected List<StageData> listSubStage = new List<StageData>();

	
	void Awake()
	{
	}
	
	/// <summary>
	/// Starting through Reset means the game always opens on the title scene, with strings loaded
	/// and touch enabled.
	/// </summary>
	void Start () {
		Reset();
	}
	
	void Update()
	{
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// Outside a tutorial, Home saves the game. During the office tutorial it rolls back
			// that tutorial. Other tutorial stages do nothing here.
			if(Input.GetKeyDown(KeyCode.Home))
			{
				if(!GameTutorialScene.DoingTutorial())
				{
					MyGameManager.GameSave();
				}
				else
				{
					//튜토리얼 도중에 연구소에서 홈버튼 누를시 오피스 튜토리얼 부터 리스타트
					if(GameTutorialScene.DoingOfficeTutorial())
					{
						TutorialOfficeCancel();
					}
				}
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)){
			// Escape is ignored while any modal state is up: a combine effect, the title, a
			// tutorial, an alert, the coupon, message or option popup. This early-return chain
			// keeps a back step from firing underneath an open dialog.
			if(MyGameManager.GetGC().DoingCombineEffect())
				return;
			else if(TitleScene.gameObject.activeSelf)
				return;
			else if(GameTutorialScene.DoingTutorial())
				return;
			else if(mAlertLab.gameObject.activeSelf)
				return;
			else if(mAlertOffice.gameObject.activeSelf)
				return;
			else if(mLabOpen.gameObject.activeSelf)
				return;
			else if(mCouponPopup.gameObject.activeSelf)
				return;
			else if(mMessagePopup.gameObject.activeSelf)
				return;
			else if(IsOptionOn())
				return;
			
			// The office returns to the main menu unless its own message popup is open.
			if(GameMode == 104)
			{
				if(!mOfficeMessagePopup.gameObject.activeSelf && !mMessagePopup.gameObject.activeSelf)
					SelectScene(SCENENUM.MAINMENU, false);
			}
			else if(GameMode != SCENENUM.MAINMENU)
			{
				// Only a book opened in select mode goes back to the office. Any other screen
				// except lab or story play goes straight to the main menu.
				if(GameMode == 103 && BookScene.IsSelectMode())
					SelectScene(104, false);
				else if(GameMode == 105 || GameMode == 101)
				{
					if(GameScene.IsStoryMode())
					{
						if(GameScene.UseHint() == true)
						{
							ShowMessageBox(1005, 55, 89);
							MyGameManager.GetIM().TouchDisable();
							return;
						}
						
						MyGameManager.CurStageSave(MyGameManager.GetGC().GameScene);
						MyGameManager.GetGC().SelectScene(SCENENUM.MAINMENU, true);
					}
					else
						MyGameManager.GetGC().SelectScene(SCENENUM.MAINMENU, true);
				}
				else
					SelectScene(SCENENUM.MAINMENU, false);
			}
			else
			{
				// Escape on the main menu asks whether to quit rather than navigating.
				ShowMessageBox(Message.MSGBOX_ID.GAMEQUIT, 55, 56);
			}
				
		}
	}

	/// <summary>
	/// On-screen back button for play, following the same story-mode rules as Escape. If touch is
	/// disabled, it only offers the tutorial exit box, and only while a tutorial is running.
	/// </summary>
	public void BackStageSelect()
	{
		if(MyGameManager.GetIM().IsTouchDisable())
		{
			if(GameTutorialScene.DoingTutorial())
			{
				GameTutorialScene.ShowTutorialExitMessageBox();
			}
			return;
		}
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		
		if(GameScene.IsStoryMode())
		{
			if(GameScene.UseHint() == true)
			{
				MyGameManager.GetGC().ShowMessageBox(1005, 55, 89);
				MyGameManager.GetIM().TouchDisable();
			}
			else
			{
				MyGameManager.CurStageSave(MyGameManager.GetGC().GameScene);
				MyGameManager.GetGC().SelectScene(SCENENUM.MAINMENU, true);
			}
			
		}
		else
		{
			MyGameManager.GetGC().SelectScene(SCENENUM.MAINMENU, true);
		}
	}
	
	/// <summary>
	/// Returns everything to the title state. Strings are reloaded, save info is cleared, every
	/// scene except the title is hidden, the selected slot is dropped, music, menu, balances,
	/// tutorial, touch and the video multiplier are reset, and GameMode is set to 50.
	/// </summary>
	public void Reset()
	{
		Singleton<TableDataManager>.Instance.ReloadString();
		MyGameManager.ResetSaveInfo();
		
		TitleScene.gameObject.SetActive(true);
		StageScene.gameObject.SetActive(false);
		GameScene.gameObject.SetActive(false);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(false);
		BookScene.gameObject.SetActive(false);
		OfficeScene.gameObject.SetActive(false);
		
		pSelectedLabItem = null;
		
		PlayLobbyBGM();
		MainScene.Init();
		RefreshData();
		
		// The back sequence is driven by the clear count, so it follows progress after a reset.
		mBackController.SetBackSequence(MyGameManager.GetGI().GetClearCount());
		
		GameMode = 50;

		Talk_balloon_L.SetActive(false);
		Talk_balloon_R.SetActive(false);
		
		TutorialScene.Init();
		
		MyGameManager.GetIM().TouchEnable();
		bPlayGame = false;
		
		WatchVideoValue = 1;
	}
	/// <summary>
	/// Copies the stored money and cash into the top-bar texts. Call it after any change to either
	/// balance.
	/// </summary>
	public void RefreshData()
	{
		SetGold(MyGameManager.GetGI().GetGameData.iMoney);

		SetGem (MyGameManager.GetGI ().GetGameData.iCash);
	}
	
	public void RefreshMenu()
	{
		MainScene.Checklab();
		MainScene.CheckOffice();
	}

	public bool IsOptionOn()
	{
		if(mOptionPopup.IsOnOption() == true)
		{
			return true;
		}
		return false;
	}
	
	public bool IsStoryMode()
	{
		return GameScene.IsStoryMode();
	}

	/// <summary>
	/// Optionally applies the option popup's settings first. It then rebuilds the whole UI through
	/// Reset, which returns the player to the title and reloads the strings a second time.
	/// </summary>
	public void RefreshLanguage(bool bUsePopup = true)
	{
		if(bUsePopup == true)
		{
			mOptionPopup.DataApply();
		}
		
		Singleton<TableDataManager>.Instance.ReloadString();
		
		
		Reset();
		mOptionPopup.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// bForce restarts the lobby track even when the flag says it is already playing.
	/// </summary>
	public void PlayLobbyBGM(bool bForce = false)
	{
		if(!bForce && bBGMLobby == true)
			return;
		
		SoundManager.Instance.Play_BGM_Sound("Lobby_BGM_1");
		bBGMLobby = true;
	}
	
	/// <summary>
	/// Mirrors PlayLobbyBGM and only acts when the lobby track was last started, unless forced.
	/// </summary>
	public void PlayGameBGM(bool bForce = false)
	{
		if(!bForce && bBGMLobby == false)
			return;
		
		SoundManager.Instance.Play_BGM_Sound("Play_BGM_1");
		bBGMLobby = false;
	}
	
	public void StopBGM()
	{
		SoundManager.Instance.Stop_BGM_Sound();
	}
	
	public void ReturnOffice()
	{
		if(GameMode == 103 && BookScene.IsSelectMode())
		{
			SelectScene(104, false);
		}
	}
	
	public void ShowAchievementsUI()
	{
		if(MyGameManager.GetIM().IsTouchDisable())
		{
			return;
		}
		
		Singleton<MyServiceManager>.Instance.ShowAchievementsUI();
	}
	
	public void GemVideoRate()
	{
	}
	
	public void CoinVideoRate()
	{
	}
	
	public void WatchedVideoInSceneShop()
	{
		ShopScene.WatchedVideo();
	}
	
	/// <summary>
	/// Triples the next NextStage reward, in addition to letting the game scene react to the
	/// watched video.
	/// </summary>
	public void WatchedVideoInSceneStage()
	{
		WatchVideoValue = 3;
		GameScene.WatchedVideo();
	}
	
	public int GetWatchVideoValue()
	{
		return WatchVideoValue;
	}
	
	public ulong GetLabCoin()
	{
		return GameScene.GetCurrentLabCoin;
	}
	
	/// <summary>
	/// Adds to and subtracts from the game scene's lab coin. The value is unsigned, so callers must
	/// not spend more than GetLabCoin returns.
	/// </summary>
	public void LabCoinReChage(ulong iPrice)
	{
		GameScene.GetCurrentLabCoin += iPrice;
	}
	
	public void LabCoinUse(ulong iPrice)
	{
		GameScene.GetCurrentLabCoin -= iPrice;
	}
	
	
	
	public void EffectCoinTextScroll(ulong iPrice, float fDelay)
	{
		StartCoroutine(StartCoinTextScroll(iPrice, fDelay));
	}
	
	/// <summary>
	/// Waits fDelay seconds before the scroll. ShowCombineDeniedEffect uses this to stagger two
	/// price scrolls 0.5 s apart.
	/// </summary>
	IEnumerator StartCoinTextScroll(ulong iPrice, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		
		GameScene.EffectCoinTextScroll(iPrice);
	}
	
	
	/// <summary>
	/// Does nothing without a text target. Because the value is unsigned, the first branch only
	/// catches 0. Any other amount is formatted by MyPriceToString.
	/// </summary>
	public void SetGold( ulong iGold )
	{
		if (myGold != null)
		{
			if (iGold <= 0)
				myGold.text = "0";
			else
			{
				myGold.text = CommonClass.MyPriceToString (iGold);
			}
		}
	}
	
	/// <summary>
	/// The explicit "0" is needed because the "##,#" custom format renders zero as an empty string.
	/// For example, 12345 becomes "12,345" with a culture-dependent separator.
	/// </summary>
	public void SetGem( ulong iGem )
	{
		if (myGem != null)
		{
			if (iGem <= 0)
				myGem.text = "0";
			else
			{
				myGem.text = iGem.ToString("##,#");
			}
		}
	}
	
	public void ShowCouponPopup()
	{
		mCouponPopup.Init();
		
		MyGameManager.GetIM().TouchDisable();
	}
	
	/// <summary>
	/// Shows the lock object to block input while the checker runs, passing the account name with
	/// the code. HideCouponBlock lifts the lock.
	/// </summary>
	public void CheckCoupon(string strCode)
	{
		mCouponCheckLock.SetActive(true);
		pCouponChecker.CheckCoupon(strCode, MyGameManager.GetGI().GetGameData.strAccountName);
	}
	
	public void HideCouponBlock()
	{
		mCouponCheckLock.SetActive(false);
	}
	
	public void ShowMessageBox(int iType, int iTitleID, int iMsgID)
	{
		mMessagePopup.Init(iType, iTitleID, iMsgID);
	}
	public void ChangeMessage(int iMsgID){
		mMessagePopup.ChangeMessage(iMsgID);
	}
	
	public void ShowCheckGuestData()
	{
		mUseGuestDataPopup.Init();
	}
	
	public void ShowGuestDataSaveToCloud()
	{
		mSaveCloudDataPopup.Init();
	}
	
	public void ShowGuestDataLoadFromCloud()
	{
		mLoadCloudDataPopup.Init();
	}
	
	public void LoadFromCloudInOption()
	{
		mOptionPopup.LoadFromCloudInOption();
	}
	
	public void SaveToCloudInOption()
	{
		mOptionPopup.SaveToCloudInOption();
	}
	
	public void ShowAlertLab()
	{
		mAlertLab.ShowPopUp();
	}
	
	public void ShowAlertOffice()
	{
		mAlertOffice.ShowPopUp();
	}
	
	public void ShowAlertLabOpen()
	{
		mLabOpen.ShowPopUp();
	}
	
	public void ShowOffectMessageBox(int iItemID, int iSlotID, LabItem pItem)
	{
		mOfficeMessagePopup.Init(iItemID, iSlotID, pItem);
	}
	
	/// <summary>
	/// The shop cannot be opened from the plus button until the first tutorial is done.
	/// </summary>
	public void PlusBtnClick()
	{
		if(MyGameManager.GetGI().WasDoneTutorial() <= 0)
			return;
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		SelectScene(102);
	}
	
	/// <summary>
	/// The hint price is charged before the search. If the charge fails, an error message is shown.
	/// If no hint item is found, the same amount is added back and saved, so a price of 3 that is
	/// deducted with nothing found is returned as 3.
	/// </summary>
	public void HintBtnClick()
	{
		if(MyGameManager.GetGI().SpendCoin(GameScene.GetCurStageHintGem()) == false)
		{
			SoundManager.Instance.Play_Effect_Sound("Error");
			mMessagePopup.Init(1011, SystemTableIndex.desc_cash_coin_short, MsgBoxType.MBT_OK);
			return;
		}
		if(GameScene.FindHintItem())
		{
			SoundManager.Instance.Play_Effect_Sound("ButtonClick");
			RefreshData();
			GameScene.HintObject.SetActive(false);
		}
		else
		{
			SoundManager.Instance.Play_Effect_Sound("Error");
			MyGameManager.GetGI().AddCoin(GameScene.GetCurStageHintGem());
			MyGameManager.GameSave();
			RefreshData();
		}
	}
	
	public void ShowHintBtn(bool bShow = true)
	{
		GameScene.ShowHintBtn(bShow);
	}
	
	public void OptionBtnClick(int iGameMode)
	{
		if(MyGameManager.GetIM().IsTouchDisable()){
			return;
		}
		if(mOptionPopup != null)
		{
			SoundManager.Instance.Play_Effect_Sound("ButtonClick");
			mOptionPopup.Init(iGameMode);
		}
	}
	
	/// <summary>
	/// Same steps as SelectScene with the guards always applied.
	/// </summary>
	public void SelectSceneMenu(int iScene)
	{
		if(MyGameManager.GetIM().IsTouchDisable()){
			return;
		}
		if(GameMode == iScene)
			return;
		
		if(iScene == 103 && iBackMenu == 1)
			return;
		
		mMessagePopup.gameObject.SetActive(false);
		mOptionPopup.gameObject.SetActive(false);
		
		GameScene.HideMessage();
		
		switch(GameMode)
		{
		case 103:
			BookScene.RemoveObejct();
			break;
		case SCENENUM.MAINMENU:
			StageScene.ResetAll();
			break;
		case 105: break;
		}
		
		bPlayGame = false;
		
		switch(iScene)
		{
		case SCENENUM.MAINMENU:	// main
			InitMainStage();
			break;
		case 101:	// lab
			InitLab();
			break;
		case 102:	// shop
			InitShop();
			break;
		case 103:	// book
			InitBook();
			break;
		case 104:	// office
			InitOffice();
			break;
		}
		
		
		GameMode = iScene;
		iBackMenu = -1;
	}

	/// <summary>
	/// Order matters here: guards (skipped when bForce), closing popups, teardown keyed on the old
	/// GameMode, Init of the new screen, then storing GameMode. Init helpers therefore still see
	/// the previous mode. Forced calls can reselect the current screen and re-run its Init.
	/// </summary>
	public void SelectScene(int iScene, bool bForce = false)
	{
		if(bForce == false)
		{
			if(MyGameManager.GetIM().IsTouchDisable())
			{
				return;
			}
			
			if(GameMode == iScene)
			{
				return;
			}
			
			if(iScene == 103 && iBackMenu == 1)
			{
				return;
			}
		}
		mMessagePopup.gameObject.SetActive(false);
		mOptionPopup.gameObject.SetActive(false);
		
		GameScene.HideMessage();
		
		// Only the book and main menu need teardown. Story play (105) and the other modes leave
		// nothing to clear.
		switch(GameMode)
		{
		case 103:
			BookScene.RemoveObejct();
			break;
		case SCENENUM.MAINMENU:
			StageScene.ResetAll();
			break;
		case 105: break;
		}
		
		bPlayGame = false;
		
		switch(iScene)
		{
		case SCENENUM.MAINMENU:	// main
			InitMainStage();
			break;
		case 101:	// lab
			InitLab();
			break;
		case 102:	// shop
			InitShop();
			break;
		case 103:	// book
			InitBook();
			break;
		case 104:	// office
			InitOffice();
			break;
		}
		
		
		// Ends any book selection begun by OpenBook, whatever the target screen was.
		GameMode = iScene;
		iBackMenu = -1;
	}

	/// <summary>
	/// bNewEffect is true only when NextStage reports a result of 1. Resetting both tutorial scenes
	/// before CheckTutorial lets a pending tutorial start fresh on each return to the main menu.
	/// </summary>
	void InitMainStage(bool bNewEffect = false)
	{
		TitleScene.gameObject.SetActive(false);
		StageScene.gameObject.SetActive(true);
		
		GameScene.ResetSequence();
		
		GameScene.gameObject.SetActive(false);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(false);
		BookScene.gameObject.SetActive(false);
		OfficeScene.gameObject.SetActive(false);
		
		StageScene.InitMainStage(bNewEffect);
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		MainScene.gameObject.SetActive(true);
		
		MainScene.SelectMenu(0);
		TutorialScene.Reset();
		GameTutorialScene.Reset();
		CheckTutorial();
		
		PlayLobbyBGM();
	}
	
	/// <summary>
	/// The lab runs inside GameScene, so that object is activated while the menu bar stays visible
	/// and game music starts.
	/// </summary>
	void InitLab()
	{
		TitleScene.gameObject.SetActive(false);
		StageScene.gameObject.SetActive(false);
		
		GameScene.ResetSequence();
		
		GameScene.gameObject.SetActive(true);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(false);
		BookScene.gameObject.SetActive(false);
		OfficeScene.gameObject.SetActive(false);
		
		MainScene.gameObject.SetActive(true);
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		MainScene.SelectMenu(1);
		GameScene.InitLabMode();
		
		PlayGameBGM();
	}
	
	/// <summary>
	/// The shop leaves the current music playing.
	/// </summary>
	void InitShop()
	{
		TitleScene.gameObject.SetActive(false);
		StageScene.gameObject.SetActive(false);
		GameScene.gameObject.SetActive(false);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(true);
		BookScene.gameObject.SetActive(false);
		OfficeScene.gameObject.SetActive(false);
		
		ShopScene.Init();
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		MainScene.SelectMenu(2);
	}
	
	/// <summary>
	/// bSelectedMode is true only from OpenBook, where the book is used to choose an item for a
	/// slot.
	/// </summary>
	void InitBook(bool bSelectedMode = false)
	{
		TitleScene.gameObject.SetActive(false);
		StageScene.gameObject.SetActive(false);
		GameScene.gameObject.SetActive(false);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(false);
		BookScene.gameObject.SetActive(true);
		OfficeScene.gameObject.SetActive(false);
		
		BookScene.Init(bSelectedMode);
		
		SoundManager.Instance.Play_Effect_Sound("BookOpen");
		MainScene.SelectMenu(3);
	}
	
	/// <summary>
	/// bTutorial is true only through TutorialSceneChange.
	/// </summary>
	void InitOffice(bool bTutorial = false)
	{
		TitleScene.gameObject.SetActive(false);
		OfficeScene.gameObject.SetActive(true);
		StageScene.gameObject.SetActive(false);
		GameScene.gameObject.SetActive(false);
		LabScene.gameObject.SetActive(false);
		ShopScene.gameObject.SetActive(false);
		BookScene.gameObject.SetActive(false);
		
		OfficeScene.Init(bTutorial);
		
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		MainScene.SelectMenu(4);
	}
	
	/// <summary>
	/// Sets the book mode and flags directly instead of calling SelectScene. The old screen's
	/// teardown does not run, and iBackMenu stays 1 for RegistItem.
	/// </summary>
	public void OpenBook(LabItem pLabItem)
	{
		iBackMenu = 1;
		pSelectedLabItem = pLabItem;
		GameMode = 103;
		
		SoundManager.Instance.Play_Effect_Sound("BookOpen");
		InitBook(true);
	}
	
	public bool IsSelectLabItem()
	{
		return iBackMenu == 1;
	}
	
	/// <summary>
	/// Acts only for a book opened from a slot. A recipe that differs from the slot's current item
	/// is stored with the current time in DateTime binary form, and the slot reloads. In every case
	/// the selection is cleared, the game is saved and the office is reopened. Leaving the book for
	/// 104 passes the guard that blocks entering 103.
	/// </summary>
	public void RegistItem(int iItemID)
	{
		if(iBackMenu != 1)
			return;
		
		if(pSelectedLabItem == null)
		{
			return;
		}
		
		RecipeData data = RecipeTable.GetDataID(iItemID);
		if(data != null)
		{
			if(data.ID != pSelectedLabItem.GetItemID())
			{
				MyGameManager.GetGI().SetLabItem(pSelectedLabItem.GetIndex(), data.ID, System.DateTime.Now.ToBinary());
				
				pSelectedLabItem.ReSetData();
			}
		}
		
		pSelectedLabItem = null;
		MyGameManager.GameSave();
		
		SelectScene(104);
	}
	
	/// <summary>
	/// Starts play from inside the lab and hides the menu bar. GameMode is left at 101.
	/// </summary>
	public void InitLabMode()
	{
		bPlayGame = true;
		
		PlayGameBGM();
		
		GameScene.InitLabMode();
		
		HideMenu();
		
	}
	
	public void HideMenu()
	{
		MainScene.ResetSelectionEffect();
		MainScene.gameObject.SetActive(false);
	}
	
	public void SaveTempStageInfo(int iStageGroupID ,int iAreaID, int iSubStageID)
	{
		iTempStageGroupID = iStageGroupID;
		iTempAreaID = iAreaID;
		iTempSubStageID = iSubStageID;
		Debug.Log("SaveTempStageInfo :");
	}
	
	/// <summary>
	/// bReLoadStage chooses between a fresh stage and resuming from the saved stage data. Save info
	/// is cleared either way, so a saved stage resumes only once. The stage ID is recorded
	/// afterwards for both paths.
	/// </summary>
	public void InitStoryMode(int iStageGroupID ,int iAreaID, int iSubStageID, bool bReLoadStage)
	{
		bPlayGame = true;
		GameMode = 105;
		
		PlayGameBGM();
		
		MainScene.ResetSelectionEffect();
		MainScene.gameObject.SetActive(false);
		
		if(bReLoadStage == false)
		{
			GameScene.InitStoryMode(iAreaID, iSubStageID, iStageGroupID);
			MyGameManager.ResetSaveInfo();
		}
		else
		{
			GameScene.ReLoadStroyMode(MyGameManager.GetCurStageSaveData());
			
			MyGameManager.ResetSaveInfo();
		}
		
		MyGameManager.GetGI().GetGameData.CurrentStageID = iSubStageID;
	}

	/// <summary>
	/// Uses the IDs kept by SaveTempStageInfo and always starts the stage fresh.
	/// </summary>
	public void InitNewStoryMode()
	{
		MyGameManager.GetIM().TouchEnable();
		StageScene.gameObject.SetActive(false);
		
		InitStoryMode(iTempStageGroupID,iTempAreaID, iTempSubStageID, false );
	}
	
	/// <summary>
	/// Unlike InitStoryMode, the area and stage come from the stored current IDs rather than from
	/// arguments.
	/// </summary>
	public void InitTutorialStoryMode(int iStageGroupID)
	{
		bPlayGame = true;
		GameMode = 105;
		
		PlayGameBGM();
		
		MainScene.ResetSelectionEffect();
		MainScene.gameObject.SetActive(false);
		
		GameScene.InitStoryMode(MyGameManager.GetGI().GetCurrentAreaID(), MyGameManager.GetGI().GetCurrentStageID(), iStageGroupID);
	}

	/// <summary>
	/// The dragged-to index becomes the current area, which later stage lookups read.
	/// </summary>
	public void AreaEndDrag(int iSelectedIndex)
	{
		MyGameManager.GetGI().SetCurrentAreaID(iSelectedIndex);
		StageScene.SetAreaInfo(iSelectedIndex);
	}
	
	public void AreaStartDrag()
	{
		StageScene.HideAreaInfo();
	}
	
	/// <summary>
	/// The first tutorial starts while WasDoneTutorial is 0 or less. The office tutorial requires
	/// the first one to be done, the office one not done and stage 0's clear info equal to 10. Both
	/// conditions are read fresh, so the first branch cannot trigger the second.
	/// </summary>
	public void CheckTutorial()
	{
		if(MyGameManager.GetGI().WasDoneTutorial() <= 0)
		{
			TutorialScene.TutorialStart();
			MainScene.ResetSelectionEffect();
			GameScene.HintObject.SetActive(false);
		}
		
		if( MyGameManager.GetGI().WasDoneTutorial() > 0 &&
			MyGameManager.GetGI().WasDoneOfficeTutorial() == 0 && 
			MyGameManager.GetGI().GetStageInfo(0).StageClearInfo == 10 )
		{
			TutorialOfficeStart();
		}
	}
	
	public void ResetTutorial()
	{
		TutorialScene.Reset();
		GameTutorialScene.TutorialEnd();
		GameTutorialScene.TutorialOfficeEnd();
	}
	
	public bool DoingTutorial()
	{
		return GameTutorialScene.DoingTutorial();
	}
	
	public int GetTutorialSequenceID()
	{
		return GameTutorialScene.GetSequenceID();
	}
	
	public void TutorialModeStart()
	{
		StageScene.TutorialSubStage();
	}
	
	public void StartTutorialGame()
	{
		GameTutorialScene.TutorialGameStart();
	}
	
	public void NextTutorialSequence()
	{
		GameTutorialScene.DelayNextSequence(0.5f);
	}
	
	public void TutorialSelectLCategory(int iCategory)
	{
		GameScene.TutorialSelectLCategory(iCategory);
	}
	
	public void TutorialSelectRCategory(int iCategory)
	{
		GameScene.TutorialSelectRCategory(iCategory);
	}
	
	public void TutorialSelectLItem(int iID)
	{
		GameScene.TutorialSelectLItem(iID);
	}
	
	public void TutorialSelectRItem(int iLID, int iRID)
	{
		GameScene.TutorialSelectRItem(iLID, iRID);
	}
	
	public void DeSelectLCategory(int iCategory)
	{
		GameScene.TutorialSelectLCategory(iCategory);
	}
	
	public void TutorialClickNewInnovatorOk()
	{
		GameScene.TutorialClickNewInnovatorOk();
	}
	
	public void TutorialShowResult()
	{
		GameScene.TutorialResultShow();
	}
	
	public void TutorialClickStoryResultOk()
	{
		GameScene.TutorialClickStoryResultOk();
	}
	
	public void TutorialEffectBackHide()
	{
		GameScene.TutorialEffectBackHide();
	}
	
	/// <summary>
	/// Runs the same Init switch as SelectScene but with no guards, no teardown and no GameMode
	/// update. The office is opened in tutorial mode.
	/// </summary>
	public void TutorialSceneChange(int iScene)
	{
		switch(iScene)
		{
		case SCENENUM.MAINMENU:	// main
			InitMainStage();
			break;
		case 101:	// lab
			InitLab();
			break;
		case 102:	// shop
			InitShop();
			break;
		case 103:	// book
			InitBook();
			break;
		case 104:	// office
			InitOffice(true);
			break;
		}
		
		MainScene.ResetSelectionEffect();
	}
	
	/// <summary>
	/// Undoes the office tutorial: clears the coin effects, cancels the opening of slot 0, repeats
	/// the gain step if it had run, then restores the balances snapshotted by TutorialOfficeStart.
	/// </summary>
	public void TutorialOfficeCancel()
	{
		OfficeScene.ClearEffectCoin();
		
		MyGameManager.GetGI().CancelOpenItemSlot(0);
		
		if(bCheckTutorialGainCoin)
		{
			LabItem pLabItem = OfficeScene.GetTutorialLabItem();
			pLabItem.GainLabItem(true);
		}
		
		MyGameManager.GetGI().GetGameData.iCash = iGem;
		MyGameManager.GetGI().GetGameData.iMoney = iCoin;
	}
	
	/// <summary>
	/// The unlock price comes from lab item 0 and falls back to 0 if that row is missing. The slot
	/// and the balances refresh only when OpenItemSlot succeeds.
	/// </summary>
	public void TutorialOfficeSlotUnlock()
	{
		ulong iSlotPrice = 0;
		
		LabItemData data = LabItemTable.GetDataID(0);
		if(data != null)
		{
			iSlotPrice = data.UnLockPrice;
		}
		
		if(MyGameManager.GetGI().OpenItemSlot(0, iSlotPrice))
		{
			LabItem pLabItem = OfficeScene.GetTutorialLabItem();
			pLabItem.ReSetData();
			
			MyGameManager.GetGC().RefreshData();
		}
	}
	
	public void TutorialOfficeRegItem()
	{
		SoundManager.Instance.Play_Effect_Sound("ButtonClick");
		LabItem pLabItem = OfficeScene.GetTutorialLabItem();
		OpenBook(pLabItem);
	}
	
	/// <summary>
	/// Writes a fixed item ID into slot 0 directly instead of using the book selection, then
	/// reopens the office in tutorial mode.
	/// </summary>
	public void TutorialOfficeSelectItem()
	{
		int iID = 4;
		
		int iSlotID = 0;
		
		MyGameManager.GetGI().SetLabItem(iSlotID, iID, System.DateTime.Now.ToBinary());
		pSelectedLabItem = null;
		
		TutorialSceneChange(104);
	}
	
	/// <summary>
	/// Records that the gain ran, so a later cancel can replay it.
	/// </summary>
	public void TutorialOfficeGainCoin()
	{
		LabItem pLabItem = OfficeScene.GetTutorialLabItem();
		
		pLabItem.GainLabItem(true);
		
		bCheckTutorialGainCoin = true;
	}
	
	public void ReUseBackBlock()
	{
		GameTutorialScene.BlockBack();
	}
	/// <summary>
	/// The stage data is read before GetGI().NextStage advances the current IDs, so rewards come
	/// from the stage just cleared. With coin 100, gem 5 and multiplier 3, a positive result gives
	/// 100 coin and 15 gems, and a result of 0 gives 300 coin. GameMode is set after InitMainStage
	/// because that helper does not set it.
	/// </summary>
	public void NextStage()
	{
		PlayLobbyBGM();
		int iResult = 0;
		bool bChangeArea = false;
		
		StageData localStage = StageTable.GetStageData(MyGameManager.GetGI().GetCurrentAreaID(), MyGameManager.GetGI().GetCurrentStageID());
		
		iResult = MyGameManager.GetGI().NextStage( ref bChangeArea );
		_Debug.Log("MyGamemanager.GetGC().NextStage() : Coin ( " + localStage.GetCoin + " )");
		_Debug.Log("MyGamemanager.GetGC().NextStage() : Gem ( " + localStage.GetGem * WatchVideoValue + " )");
		if(iResult > 0)
		{
			MyGameManager.GetGI().AddCoin(localStage.GetCoin);
			MyGameManager.GetGI().AddGem((ulong)(localStage.GetGem * WatchVideoValue));
		}
		else
		{
			MyGameManager.GetGI().AddCoin( localStage.GetCoin * (ulong)WatchVideoValue);
		}
		
		WatchVideoValue = 1;
		
		RefreshData();
		
		MainScene.Checklab();
		MainScene.CheckOffice();
		
		mBackController.SetBackSequence(MyGameManager.GetGI().GetClearCount());
		
		InitMainStage((iResult == 1));
		
		GameMode = SCENENUM.MAINMENU;

		// Entering a new area starts the office tutorial if it has not been done.
		if(bChangeArea == true && MyGameManager.GetGI().GetGameData.OfficeTutorial == 0)
		{
			TutorialOfficeStart();
		}
		
		MyGameManager.GameSave();
		
		// Results of 2 or more may announce that the lab has opened, after the save.
		if(iResult >= 2)
		{
			if(MyGameManager.GetGI().IsOpenLab())
			{
				ShowAlertLabOpen();
			}
		}
		
		MyGameManager.ResetSaveInfo();
	}
	
	/// <summary>
	/// Snapshots cash and money before the tutorial changes them, so TutorialOfficeCancel can
	/// restore both.
	/// </summary>
	public void TutorialOfficeStart()
	{
		bCheckTutorialGainCoin = false;
		
		MainScene.ResetSelectionEffect();
		
		iGem = MyGameManager.GetGI().GetGameData.iCash;
		iCoin = MyGameManager.GetGI().GetGameData.iMoney;
		
		GameTutorialScene.TutorialOfficeStart();
	}
	
	public void TutorialOfficeShowMenu(int iIndex)
	{
		MainScene.SelectMenu(iIndex);
		MainScene.CheckOffice();
	}
	
	public void TutorialOfficeHideMenuEffect()
	{
		MainScene.ResetSelectionEffect();
	}
	
	public bool IsStageclear()
	{
		return GameScene.IsStageclear();
	}
	
	public void QuestItemFind(int iID)
	{
		GameScene.QuestItemFind(iID);
	}
	
	/// <summary>
	/// In story play the combined item counts toward the quest, and finding the last one triggers
	/// the all-found step before the effect. The left item is then returned to its start position.
	/// </summary>
	public void ShowCombineEffect(GameItem LeftItem, GameItem RightItem, int iCombineItemID)
	{
		GameScene.SetCombineItem(iCombineItemID);
		
		if(GameMode == 105)
		{			
				QuestItemFind(iCombineItemID);
				if(IsStageclear())
					GameScene.AllQuestItemFind();
		}
		
		GameScene.ShowCombineEffect(LeftItem.ItemID, RightItem.ItemID);
		LeftItem.SetStartLocation();
	}
	
	
	
	/// <summary>
	/// Both items shake for 0.5 s. A dragged left item also has iTween send it MoveEnd when its
	/// shake ends. Outside story mode the two prices scroll 0.5 s apart and the lab info refreshes.
	/// </summary>
	public void ShowCombineDeniedEffect(GameItem LeftItem, GameItem RightItem, bool bDrag)
	{
		if(bDrag == false)
		{
			iTween.ShakePosition(LeftItem.gameObject, iTween.Hash("amount"
			                                                      , new Vector3(10, 10, 0)
			                                                      , "easeType"
			                                                      , "easeOutElastic"
			                                                      , "time"
			                                                      , 0.5f
			                                                      
			                                                      ));	
		}
		else
		{
			iTween.ShakePosition(LeftItem.gameObject, iTween.Hash(
				"amount", new Vector3(10, 10, 0),
				"easeType", "easeOutElastic",
				"time", 0.5f,
				"oncomplete", "MoveEnd",
				"oncompletetarget", LeftItem.gameObject
				));	
		}
		
		iTween.ShakePosition(RightItem.gameObject, iTween.Hash("amount"
		                                                       , new Vector3(10, 10, 0)
		                                                       , "easeType"
		                                                       , "easeOutElastic"
		                                                       , "time"
		                                                       , 0.5f
		                                                       
		                                                       ));	
		
		if(MyGameManager.GetGC().IsStoryMode() == false)
		{
			MyGameManager.GetGC().EffectCoinTextScroll(LeftItem.iItemPrice, 0.0f);
			MyGameManager.GetGC().EffectCoinTextScroll(RightItem.iItemPrice, 0.5f);
			GameScene.RefreshLabItemInfo();
		}
	}
	
	public bool AlreadyHasItem(int iID)
	{
		return GameScene.AlreadyHasItem(iID);
	}
	
	/// <summary>
	/// Update calls this before any other Escape check, so it returns false rather than failing
	/// when GameScene is not assigned.
	/// </summary>
	public bool DoingCombineEffect()
	{
		if(GameScene != null)
		{
			return GameScene.IsShowCombineEffect();
		}
		
		return false;
	}
	
	
	public bool CheckGroupItem(int iID)
	{
		return GameScene.CheckGroupItem(iID);
	}
	
	public void CreateGainEffect(Transform vLocation, ulong uiCoin)
	{
		OfficeScene.CreateGainCoinEffect(vLocation, uiCoin);
	}

	/// <summary>
	/// Scene numbers for SelectScene.
	/// </summary>
	public static class SCENENUM
	{
		/// <summary>
		/// The other screens are written as the literals 101 to 105 throughout the controller.
		/// </summary>
		public const int MAINMENU = 100;
	}
}
