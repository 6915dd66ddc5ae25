// Stand-in for the game's Unity scene files: each scene's root scripts, and the few facts the placeholder rule cannot guess.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SceneTable
{
	// Nothing in the code loads the first scene by name; it is the one the player starts with.
	public const string FirstScene = "SceneLoading";

	// One root object per script, named after it. The other parts hang off their fields (placeholder rule).
	static readonly Dictionary<string, Type[]> s_Roots = new Dictionary<string, Type[]>
	{
		// TableDataManager: its Awake loads the tables, the strings of the loading scene's popups first.
		{ FirstScene, new[] { typeof(SceneLoading), typeof(TableDataManager) } },
		// MyInputManager: MyGameManager.GetIM(), its Awake runs MyGameManager.Init(); GameController: GetGC(); OTSounds: OTSounds.instance.
		{ "scene_main_lobby_last", new[] { typeof(MyInputManager), typeof(GameController), typeof(OTSounds) } },
		{ "exit_scene", new[] { typeof(SceneExit) } },
	};

	public static void Install()
	{
		EngineHost.RootScriptTypes = new HashSet<Type>(s_Roots.Values.SelectMany(types => types));
		EngineHost.SceneBuilder = Build;
	}

	static bool Build(string strScene)
	{
		Type[] roots;
		if (!s_Roots.TryGetValue(strScene, out roots))
			return false;

		// The roots wake only once the facts are set, as a loaded scene holds its values before Awake.
		List<GameObject> listRoot = new List<GameObject>();
		foreach (Type type in roots)
		{
			GameObject pRoot = EngineHost.NewSceneObject(type.Name);
			pRoot.SetActive(false);
			pRoot.AddComponent(type);
			listRoot.Add(pRoot);
		}

		if (strScene == FirstScene)
			LoadingFacts(listRoot[0].GetComponent<SceneLoading>());
		else if (strScene == "scene_main_lobby_last")
			LobbyFacts(listRoot[0].GetComponent<MyInputManager>(), listRoot[1].GetComponent<GameController>(), listRoot[2].GetComponent<OTSounds>());

		foreach (GameObject pRoot in listRoot)
			pRoot.SetActive(true);
		return true;
	}

	// The game server: the setting GAME_URL; without it a closed loopback port, so there is no server.
	static string GameURL()
	{
		string strURL = Environment.GetEnvironmentVariable("GAME_URL");
		if (string.IsNullOrEmpty(strURL))
			return "http://127.0.0.1:9/";
		return strURL.EndsWith("/") ? strURL : strURL + "/";
	}

	static void LoadingFacts(SceneLoading pLoading)
	{
		pLoading.pBundleChecker.GameURL = GameURL();
		pLoading.mUseGuestDataPopup.gameObject.SetActive(false);
	}

	static void LobbyFacts(MyInputManager pIM, GameController pGC, OTSounds pSounds)
	{
		// Nothing is picked or dragged at first.
		UnityEngine.Object.DestroyImmediate(pIM.pPickingObject.gameObject);
		UnityEngine.Object.DestroyImmediate(pIM.pDragObject.gameObject);
		pIM.pPickingObject = pIM.pDragObject = null;
		pGC.pCouponChecker.GameURL = GameURL();
		// Popups start hidden (GameController.Update reads activeSelf; each Init shows its popup).
		foreach (Component pPopup in new Component[] { pGC.mOptionPopup, pGC.mMessagePopup, pGC.mOfficeMessagePopup, pGC.mAlertLab, pGC.mAlertOffice, pGC.mLabOpen, pGC.mUseGuestDataPopup, pGC.mSaveCloudDataPopup, pGC.mLoadCloudDataPopup, pGC.mCouponPopup })
			pPopup.gameObject.SetActive(false);
		pGC.mCouponCheckLock.SetActive(false);
		// The message box's labels lie on their buttons, which call Apply, Cancel and Ok; a hidden button hides its label.
		pGC.mMessagePopup.ApplyText.transform.SetParent(pGC.mMessagePopup.ApplyObject.transform);
		pGC.mMessagePopup.CancelText.transform.SetParent(pGC.mMessagePopup.CancelObject.transform);
		pGC.mMessagePopup.OkText.transform.SetParent(pGC.mMessagePopup.OkObject.transform);
		pGC.mMessagePopup.ApplyObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(pGC.mMessagePopup.Apply);
		pGC.mMessagePopup.CancelObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(pGC.mMessagePopup.Cancel);
		pGC.mMessagePopup.OkObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(pGC.mMessagePopup.Ok);
		// The five menu buttons (Story, Lab, Shop, Book, Office) call SelectSceneMenu(100..104).
		for (int i = 0; i < 5; i++)
		{
			int iScene = 100 + i;
			pGC.MainScene.Menu[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => pGC.SelectSceneMenu(iScene));
		}
		// The next area's countdown lies on its first text, its price on its coin card (SceneStage.SetAreaInfo's child order).
		pGC.StageScene.txtUnLockTime.transform.SetParent(pGC.StageScene.NextArea.transform.GetChild(1), false);
		pGC.StageScene.UnLockGem.transform.SetParent(pGC.StageScene.NextArea.transform.GetChild(3), false);
		// The area wheel turns about z, where its snap angles lie (ScrollRectRotation: Quaternion.Euler(0, 0, angle)).
		pGC.StageScene.RotateControlPanel.Axis = new Vector3(0f, 0f, 1f);
		// The lab coin lies on the lab mode's panel.
		pGC.GameScene.LabCointText.transform.SetParent(pGC.GameScene.LabMode.transform, false);
		// The shop's no-video message lies on its lock panel.
		pGC.ShopScene.textShopLockMsg.transform.SetParent(pGC.ShopScene.mShopMovieLock.transform, false);
		pGC.GameScene.NewMessage.pParentScene = pGC.GameScene.gameObject;
		pGC.GameScene.ResultMessage.pParentScene = pGC.GameScene.gameObject;
		// Items are clones of ItemPrefab; MyInputManager picks them through Physics2D by this tag.
		pGC.GameScene.ItemPrefab.tag = "Item";
		// Ten item slots per page (2 columns, 5 rows) in each item view, the left view apart from the right one.
		foreach (ViewCategoryItem pView in new[] { pGC.GameScene.LItemView, pGC.GameScene.RItemView })
		{
			for (int i = 0; i < 10; i++)
				pView.m_listItemLocation.Add(new Vector3(i % 2 * 120 - 60, 240 - i / 2 * 120, 0));
		}
		pGC.GameScene.LItemView.transform.localPosition = new Vector3(-300, 0, 0);
		pGC.GameScene.RItemView.transform.localPosition = new Vector3(300, 0, 0);
		// SceneTutorial ends when a collider of this name is tapped.
		pGC.TutorialScene.Stage_01_Select_Image.name = "FirstStart";
		// The lab and office menu buttons' first child is their locked caption card (SceneMain.Init, Checklab, CheckOffice):
		// asking a placeholder for a child makes it.
		foreach (int i in new[] { 1, 4 })
			pGC.MainScene.Menu[i].transform.GetChild(0);
		// 5 ClearItem slots in the stage result.
		for (int i = 0; i < 5; i++)
			pGC.GameScene.ResultMessage.listMakeItem.Add(pGC.GameScene.ResultMessage.ResultIconListScrollView.Find("Slot" + i).gameObject);
		// The stage result's first-clear rewards lie on NewGame, the replay's coins on ReGame.
		StoryResultMessage pResult = pGC.GameScene.ResultMessage;
		foreach (Component pText in new Component[] { pResult.NewGetCoin, pResult.NewGetGem })
			pText.transform.SetParent(pResult.NewGame.transform, false);
		pResult.ReGetCoin.transform.SetParent(pResult.ReGame.transform, false);
		// The video offers lie on their popups, each popup on its branch.
		pResult.NewWatchMessage.transform.SetParent(pResult.NewGamePopUp.transform, false);
		pResult.ReWatchMessage.transform.SetParent(pResult.ReGamePopUp.transform, false);
		pResult.NewGamePopUp.transform.SetParent(pResult.NewGame.transform, false);
		pResult.ReGamePopUp.transform.SetParent(pResult.ReGame.transform, false);
		// The office list: 5 rows 200 apart, each a LabItemLine of 3 LabItems and their labels 1..15.
		// The rows recycle as the list scrolls over the 60 slots (LabItem rows 0..59): 20 lines, the first shown line at most 15.
		// A row recycles 340 above the center or 1050 below it: with the center 150 above the first row, the first line comes
		// back at the top, and the panel's limit (iMaxLine 17 rows) shows the last line, slots 58..60, at start index 15.
		pGC.OfficeScene.ScrollRectSnap.bLoopScrolling = true;
		pGC.OfficeScene.ScrollRectSnap.center.localPosition = new Vector3(0, 150, 0);
		for (int i = 0; i < 5; i++)
		{
			Transform pRow = pGC.OfficeScene.ScrollRectSnap.panel.Find("Row" + i);
			pRow.localPosition = new Vector3(0, -200 * i, 0);
			LabItemLine pLine = pRow.GetComponent<LabItemLine>();
			for (int n = 0; n < 3; n++)
			{
				LabItem pItem = pRow.Find("Item" + n).GetComponent<LabItem>();
				pLine.listItem.Add(pItem);
				pLine.listText.Add(pRow.Find("Label" + n).GetComponent<UnityEngine.UI.Text>());
				pLine.listText[n].text = (i * 3 + n + 1).ToString();
				// A slot shows one state group at a time (LabItem.SetLockState, SetRegItemState, SetGainState), each with its
				// own texts and buttons; the collect button is on GainObject, shown when the earnings are ready.
				foreach (Component pPart in new Component[] { pItem.TitleText, pItem.UnLockPrice, pItem.UnLockBtn })
					pPart.transform.SetParent(pItem.Lock.transform);
				foreach (Component pPart in new Component[] { pItem.ItemRegText, pItem.RegistText, pItem.RegItemBtn })
					pPart.transform.SetParent(pItem.NotHas.transform);
				foreach (Component pPart in new Component[] { pItem.TimeText, pItem.GainPrice, pItem.Lap_Point, pItem.ChangeItemBtn, pItem.GainObject.transform })
					pPart.transform.SetParent(pItem.Has.transform);
				pItem.GainBtn.transform.SetParent(pItem.GainObject.transform);
			}
			pGC.OfficeScene.ScrollRectSnap.listScrollItem.Add(pRow.gameObject);
		}
		// A book tab's name is on its button.
		CategoryItem pTab = pGC.BookScene.Book_Category.GetComponent<CategoryItem>();
		pTab.IconName.transform.SetParent(pTab.CategoryButton.transform);
		// The book list: its rows (247 down, 166 apart: SceneBook.AddBookItem) hang on the list's panel and recycle as it
		// scrolls, 150 below the center or 980 above it: the center lies between the last two rows.
		pGC.BookScene.ItemContentParent = pGC.BookScene.pScrollRect.panel;
		pGC.BookScene.pScrollRect.bLoopScrolling = true;
		pGC.BookScene.pScrollRect.center.localPosition = new Vector3(0, -500, 0);
		// Tutorial highlights 0..44 (SceneGameTutorial.ShowTutorialStep), each with a tap area named NextCheck: asking a
		// placeholder for a child or a component makes it.
		for (int i = 0; i < 45; i++)
			pGC.GameTutorialScene.transformTutorialStep.GetChild(i).Find("NextCheck").GetComponent<BoxCollider2D>();
		// The clips that new OTSound(name) plays.
		pSounds.soundClips = new[] { "Unlock_Attach", "Wrong", "Combine", "StageClear" }.Select(strName => new OTSoundClip { name = strName, clip = Resources.Load<AudioClip>(strName) }).ToArray();
	}
}
