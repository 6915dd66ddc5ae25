using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 9: the title (mode 50), the main menu and stage map (mode 100) and the story stages (mode 105), from the title.
public class StoryTests
{
	// A new guest, the first-stage tutorial done the way its end does it (MyGameInfo.DoneTutorial), then English
	// from the title: the stage map. bOffice also marks the office tutorial done, which clearing area 1 would start.
	static GameRun StageMap(bool bOffice = false)
	{
		GameRun run = new GameRun();
		run.Do("wait 4", "call MyGameInfo DoneTutorial");
		if (bOffice)
			run.Do("call MyGameInfo DoneTutorialOffice");
		run.Do("call SceneTitle GoMainScene 1", "wait 5");
		return run;
	}

	static RecipeData Recipe(int iID)
	{
		return RecipeTable.GetDataID(iID);
	}

	static string Name(int iID)
	{
		return StringTable.GetDataID(Recipe(iID).NameID);
	}

	// The newest stage's button: dropped in after a clear or an opened area, else marked new.
	static void StartNewestStage(GameRun run)
	{
		run.Do("click " + (GameObject.Find("btn_lob_stg_down(Clone)") != null ? "btn_lob_stg_down(Clone)" : "btn_lob_stg_new(Clone)"));
	}

	// The intro: the stage objects light up, then two talks, each ended by a tap.
	static void Intro(GameRun run)
	{
		run.Do("wait 4", "tap Talk_balloon_L", "wait 3", "tap Talk_balloon_L", "wait 2");
	}

	// Opens each item's category in its carousel, taps the left item then the right one, and closes the new-invention popup.
	static void Combine(GameRun run, int iLID, int iRID)
	{
		run.Do("click LCategory/" + StringTable.GetDataID(Recipe(iLID).Category), "click RCategory/" + StringTable.GetDataID(Recipe(iRID).Category), "wait 1",
			"tap LItemView/" + Name(iLID), "tap RItemView/" + Name(iRID), "wait 2");
		Assert.True(run.GC.GameScene.NewMessage.gameObject.activeSelf);
		run.Do("click NewMessage/btnOk", "wait 4");
	}

	// Plays the stage just chosen to its result: the intro, then each target made from what was found.
	static void PlayStage(GameRun run)
	{
		Intro(run);
		List<StageItemInfo> listItem = run.GC.GameScene.StageQuestItem;
		StageItemInfo pTarget;
		while ((pTarget = listItem.FirstOrDefault(p => !p.HasItem && run.GC.AlreadyHasItem(Recipe(p.ItemID).StuffID_01) && run.GC.AlreadyHasItem(Recipe(p.ItemID).StuffID_02))) != null)
			Combine(run, Recipe(pTarget.ItemID).StuffID_01, Recipe(pTarget.ItemID).StuffID_02);
		Assert.True(run.GC.GameScene.ResultMessage.gameObject.activeSelf);
	}

	static void ClearArea(GameRun run)
	{
		for (int i = 0; i < 5; i++)
		{
			StartNewestStage(run);
			PlayStage(run);
			run.Do("click ResultMessage/btnOk", "wait 4");
		}
	}

	// The active object at that path on the stage map's areas, or null.
	static GameObject OnMap(GameRun run, string strPath)
	{
		Transform t = run.GC.StageScene.AreaScrollView;
		foreach (string strName in strPath.Split('/'))
		{
			t = Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).FirstOrDefault(c => c.name == strName);
			if (t == null)
				return null;
		}
		return t.gameObject.activeInHierarchy ? t.gameObject : null;
	}

	static bool Interactable(GameRun run, int iMenu)
	{
		return run.GC.MainScene.Menu[iMenu].GetComponent<Button>().interactable;
	}

	[Fact]
	public void Title_TapAndEnglish_SavesAndShowsTheStageMap()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 4", "call SceneTitle ShowLanguagePopUp");
			Assert.Contains("LanguagePopupText: " + StringTable.GetDataID(73), run.Screen);
			Assert.Contains("LanguageKoreanText: " + StringTable.GetDataID(71), run.Screen);
			Assert.Contains("LanguageEnglishText: " + StringTable.GetDataID(72), run.Screen);

			run.Do("call SceneTitle GoMainScene 1", "wait 1");
			Assert.Equal(50, run.GC.GameMode);
			run.Do("wait 4");
			Assert.Equal(100, run.GC.GameMode);
			Assert.True(run.GC.StageScene.gameObject.activeSelf);
			Assert.False(run.GC.TitleScene.gameObject.activeSelf);
			// The strings reloaded in English: the five menu labels, lab and office locked.
			Assert.Contains("Menu0/name: Story", run.Screen);
			for (int i = 0; i < 5; i++)
				Assert.Contains("Menu" + i + "/name: " + StringTable.GetDataID(20 + i), run.Screen);
			Assert.False(Interactable(run, 1));
			Assert.False(Interactable(run, 4));
			// The first area with its first stage marked new.
			Assert.NotNull(OnMap(run, "Area_001/btn_lob_stg_new(Clone)"));
			Assert.Null(OnMap(run, "Area_002"));

			run.GI.AccountFileLoad("guest");
			Assert.Equal(1, run.GI.GetLanguage());
			Assert.Equal(1, run.GI.SelectedLanguage());
		}
	}

	[Fact]
	public void Title_Escape_OpensTheQuitBox()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 4", "key Escape");
			Assert.True(run.GC.mMessagePopup.IsShowExitBox());
			Assert.Contains("MessageText: " + StringTable.GetDataID(56), run.Screen);
		}
	}

	[Fact]
	public void MainMenu_SwitchesTheModes()
	{
		using (GameRun run = StageMap())
		{
			run.Do("call GameController SelectSceneMenu 102");
			Assert.Equal(102, run.GC.GameMode);
			Assert.True(run.GC.ShopScene.gameObject.activeSelf);
			Assert.False(run.GC.StageScene.gameObject.activeSelf);
			run.Do("call GameController SelectSceneMenu 103");
			Assert.Equal(103, run.GC.GameMode);
			Assert.True(run.GC.BookScene.gameObject.activeSelf);
			Assert.False(run.GC.ShopScene.gameObject.activeSelf);
			run.Do("call GameController SelectSceneMenu 100");
			Assert.Equal(100, run.GC.GameMode);
			Assert.True(run.GC.StageScene.gameObject.activeSelf);
			Assert.False(run.GC.BookScene.gameObject.activeSelf);
		}
	}

	[Fact]
	public void StoryStage_PlayedToItsResult_PaysTheRewardAndOpensTheNextStage()
	{
		using (GameRun run = StageMap())
		{
			run.Do("click btn_lob_stg_new(Clone)");
			Assert.Equal(105, run.GC.GameMode);
			Intro(run);
			StageItemInfo pCart = run.GC.GameScene.StageQuestItem.Single(p => p.ItemType == 2);
			Assert.NotEqual(Color.white, pCart.ScreenItem.GetComponent<ScreenItem>().ImageItem.color);

			// Stone and log: no recipe, both shake and nothing is found.
			run.Do("click LCategory/Nature", "click RCategory/Timber", "wait 1", "tap LItemView/Stone", "tap RItemView/Log");
			Assert.NotEmpty(run.GC.GameScene.LItemView.FindItem(0).gameObject.GetComponents<iTween>());
			Assert.NotEmpty(run.GC.GameScene.RItemView.FindItem(2).gameObject.GetComponents<iTween>());
			run.Do("wait 2");
			Assert.False(run.GC.GameScene.NewMessage.gameObject.activeSelf);
			Assert.Equal(3, run.GC.GameScene.StageQuestItem.Count(p => p.HasItem));
			// Both categories closed again.
			run.Do("click LCategory/Nature", "click RCategory/Timber", "wait 1");

			// Stone and branch as the recipe lists them, branch and log the other way round (the recipe is log and branch).
			run.Do("click LCategory/Nature", "click RCategory/Nature", "wait 1", "tap LItemView/Stone", "tap RItemView/Branch", "wait 2");
			Assert.Contains("NewMessage/IconName: " + Name(3), run.Screen);
			run.Do("click NewMessage/btnOk", "wait 4");
			Combine(run, 1, 2);
			Combine(run, 3, 3);
			Assert.Equal(Color.white, pCart.ScreenItem.GetComponent<ScreenItem>().ImageItem.color);

			StageData pStage = StageTable.GetStageData(0, 0);
			Assert.Contains("NewGetCoin: " + pStage.GetCoin, run.Screen);
			Assert.Contains("NewGetGem: " + pStage.GetGem, run.Screen);
			run.Do("click ResultMessage/btnOk", "wait 4");
			Assert.Equal(100, run.GC.GameMode);
			Assert.Equal(pStage.GetCoin, run.GI.GetCoin());
			Assert.Equal((ulong)pStage.GetGem, run.GI.GetGem());
			Assert.True(run.GI.AlreadyHasItem(3) && run.GI.AlreadyHasItem(4) && run.GI.AlreadyHasItem(5));
			Assert.Equal(new[] { 10, 5, 0 }, run.GI.GetStageInfo(0).SubStageClearInfo.Take(3));
			// Cleared stage shown, the next one dropped in at its place.
			Assert.NotNull(OnMap(run, "Area_001/StageObject0"));
			Assert.Null(OnMap(run, "Area_001/StageObject1"));

			run.GI.AccountFileLoad("guest");
			Assert.Equal(pStage.GetCoin, run.GI.GetCoin());
			Assert.Equal(1, run.GI.GetLastStageID());

			StartNewestStage(run);
			Assert.Equal(105, run.GC.GameMode);
			Assert.Equal(1, run.GI.GetCurrentStageID());
		}
	}

	[Fact]
	public void Hint_TakesTheStagePrice_AndShowsTheIngredients()
	{
		using (GameRun run = StageMap())
		{
			StartNewestStage(run);
			PlayStage(run);
			run.Do("click ResultMessage/btnOk", "wait 4");
			StartNewestStage(run);
			Intro(run);
			ulong iCoin = run.GI.GetCoin();

			run.Do("call GameController HintBtnClick");
			Assert.Equal(iCoin - (ulong)StageTable.GetStageData(0, 1).HintGem, run.GI.GetCoin());
			// The first target not found, a type 1 before the stage objects.
			RecipeData pTarget = Recipe(run.GC.GameScene.StageQuestItem.First(p => p.ItemType == 1 && !p.HasItem).ItemID);
			Assert.True(run.GC.GameScene.UseHint());
			Assert.Single(run.GC.GameScene.LCategory.listItem);
			Assert.True(run.GC.GameScene.LItemView.FindItem(pTarget.StuffID_01).IconHint.activeSelf);
			Assert.True(run.GC.GameScene.RItemView.FindItem(pTarget.StuffID_02).IconHint.activeSelf);
			Assert.False(run.GC.GameScene.HintObject.activeSelf);
		}
	}

	[Fact]
	public void Hint_WithoutTheCoins_ShowsNotEnoughCoins()
	{
		using (GameRun run = StageMap())
		{
			StartNewestStage(run);
			Intro(run);
			run.Do("call GameController HintBtnClick");
			Assert.Equal(0UL, run.GI.GetCoin());
			Assert.False(run.GC.GameScene.UseHint());
			Assert.Equal(1011, run.GC.mMessagePopup.iMsgType);
			Assert.Contains("MessageText: " + StringTable.GetDataID(54), run.Screen);
		}
	}

	[Fact]
	public void Hint_WhileTheOptionsLockTouch_KeepsTheCoins()
	{
		using (GameRun run = StageMap())
		{
			run.Do("call GameController CheckCoupon C1c51d", "wait 2", "call MessagePopup Ok");
			StartNewestStage(run);
			Intro(run);
			// No hint can be given while the options are open: nothing is paid, in play or in the save.
			run.Do("call GameController OptionBtnClick 105", "call GameController HintBtnClick");
			Assert.False(run.GC.GameScene.UseHint());
			Assert.Equal(5000UL, run.GI.GetCoin());
			run.GI.AccountFileLoad("guest");
			Assert.Equal(5000UL, run.GI.GetCoin());
		}
	}

	[Fact]
	public void StageLeftMidway_IsResumedWhenChosenAgain()
	{
		using (GameRun run = StageMap())
		{
			StartNewestStage(run);
			Intro(run);
			Combine(run, 0, 1);
			run.Do("key Escape", "wait 1");
			Assert.Equal(100, run.GC.GameMode);
			Assert.False(run.GI.AlreadyHasItem(3));

			StartNewestStage(run);
			Assert.Equal(105, run.GC.GameMode);
			Assert.False(run.GC.Talk_balloon_L.activeSelf);
			Assert.True(run.GC.AlreadyHasItem(3));
			Combine(run, 2, 1);
			Combine(run, 3, 3);
			Assert.True(run.GC.GameScene.ResultMessage.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AnotherStageChosen_AsksToDropTheKeptRun()
	{
		using (GameRun run = StageMap())
		{
			StartNewestStage(run);
			PlayStage(run);
			run.Do("click ResultMessage/btnOk", "wait 4");
			StartNewestStage(run);
			Intro(run);
			run.Do("call GameController BackStageSelect", "wait 1");
			Assert.Equal(2, MyGameManager.ReLoadStage(0, 1));

			run.Do("click StageObject0");
			Assert.Equal(1009, run.GC.mMessagePopup.iMsgType);
			Assert.Contains("MessageText: " + StringTable.GetDataID(92), run.Screen);
			Assert.Equal(100, run.GC.GameMode);

			run.Do("call MessagePopup Apply", "wait 4");
			Assert.Equal(105, run.GC.GameMode);
			Assert.Equal(0, run.GI.GetCurrentStageID());
			Assert.True(run.GC.Talk_balloon_L.activeSelf);
			Assert.Equal(0, MyGameManager.ReLoadStage(0, 1));
		}
	}

	[Fact]
	public void ClearedArea_CountsDown_AndItsCoinsOpenTheNextArea()
	{
		using (GameRun run = StageMap(true))
		{
			ClearArea(run);
			AreaData pArea = AreaTable.GetDataID(1);
			Assert.Equal((int)Constants.Stage.Lock, run.GI.GetStageInfo(1).StageStatus());
			Assert.InRange(run.GI.CheckNextArea(), 1, (long)pArea.UnLockTime);
			Assert.Contains("txtUnLockTime: " + CommonClass.ToTimeString(run.GI.CheckNextArea()), run.Screen);
			Assert.Contains("UnLockGem: " + CommonClass.MyPriceToString(pArea.UnLockCoin), run.Screen);
			Assert.True(Interactable(run, 4));
			Assert.Contains("Menu4/name: Office", run.Screen);

			ulong iCoin = run.GI.GetCoin();
			run.Do("call SceneStage UnLockNextArea", "wait 1");
			Assert.Equal(iCoin - pArea.UnLockCoin, run.GI.GetCoin());
			Assert.Equal((int)Constants.Stage.Unlock, run.GI.GetStageInfo(1).StageStatus());

			run.Do("call SceneStage OpenNextArea", "wait 3");
			Assert.Equal((int)Constants.Stage.Start, run.GI.GetStageInfo(1).StageStatus());
			Assert.Equal(1, run.GI.GetCurrentAreaID());
			Assert.NotNull(OnMap(run, "Area_002/btn_lob_stg_down(Clone)"));
			Assert.False(MyGameManager.GetIM().IsTouchDisable());
			StartNewestStage(run);
			Assert.Equal(105, run.GC.GameMode);
			List<StageGroupData> listGroup = new List<StageGroupData>();
			StageGroupTable.GetStageObjectList(StageTable.GetStageData(1, 0).StageObjectID, ref listGroup);
			Assert.Equal(listGroup.Select(p => p.ObjectID), run.GC.GameScene.StageQuestItem.Select(p => p.ItemID));
		}
	}

	[Fact]
	public void NextArea_WithTooFewCoins_ShowsNotEnoughCoins()
	{
		using (GameRun run = StageMap(true))
		{
			ClearArea(run);
			run.GI.SpendCoin(run.GI.GetCoin() - 1);
			run.Do("call SceneStage UnLockNextArea");
			Assert.Equal(1UL, run.GI.GetCoin());
			Assert.Equal(1011, run.GC.mMessagePopup.iMsgType);
			Assert.Contains("MessageText: " + StringTable.GetDataID(54), run.Screen);
			Assert.Equal((int)Constants.Stage.Lock, run.GI.GetStageInfo(1).StageStatus());
		}
	}

	[Fact]
	public void AreaArrowsAndDrag_MoveOneAreaAtATime()
	{
		using (GameRun run = new GameRun())
		{
			// The coupon's stage jump: area 1 cleared, area 2 open.
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 5", "call GameController CheckCoupon S1s51a", "wait 2", "call MessagePopup Ok", "wait 3");
			Assert.Equal(1, run.GI.GetCurrentAreaID());
			run.Do("call SceneStage ClickBeforeArea");
			Assert.Equal(0, run.GI.GetCurrentAreaID());
			run.Do("call SceneStage ClickNextArea");
			Assert.Equal(1, run.GI.GetCurrentAreaID());
			Assert.Equal(1, run.GC.StageScene.ScrollControlPanel.minObjectNum);

			// A drag to the right shows the area before, to the left the one after.
			run.Do("tap Area_001", "call ScrollRectSnap_CS StartAreaDrag", "tap Area_002", "call ScrollRectSnap_CS EndAreaDrag");
			Assert.Equal(0, run.GI.GetCurrentAreaID());
			run.Do("tap Area_002", "call ScrollRectSnap_CS StartAreaDrag", "tap Area_001", "call ScrollRectSnap_CS EndAreaDrag");
			Assert.Equal(1, run.GI.GetCurrentAreaID());

			// Area 2 played: area 3 counts down, and the arrows still move between the areas built.
			ClearArea(run);
			Assert.Equal((int)Constants.Stage.Lock, run.GI.GetStageInfo(2).StageStatus());
			run.Do("call SceneStage ClickBeforeArea", "call SceneStage ClickNextArea");
			Assert.Equal(1, run.GI.GetCurrentAreaID());
			run.Do("call SceneStage ClickNextArea");
			Assert.Equal(1, run.GI.GetCurrentAreaID());
		}
	}

	[Fact]
	public void AreaWheel_TurnedBackFromTheTenthArea_StopsAtTheEighth()
	{
		using (GameRun run = new GameRun())
		{
			// Every area cleared: the wheel's ten areas lie 30 degrees apart, and it rests on the tenth (270 degrees).
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 5", "call GameController CheckCoupon S1s51b", "wait 2", "call MessagePopup Ok", "wait 3");
			Assert.Equal(9, run.GI.GetCurrentAreaID());
			// Its handle pulled left turns it back 64 degrees, to 206: nearest the eighth area (210).
			run.Do("call ScrollRectRotation DragStart", "drag valuetarget -320 0", "call ScrollRectRotation DragEnd");
			Assert.Equal(7, run.GI.GetCurrentAreaID());
		}
	}
}
