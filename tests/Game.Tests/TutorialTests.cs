using Xunit;

// Issue 10: the first-run tutorials (stage select, the first stage, the office).
public class TutorialTests
{
	// The first stage's 25 steps that wait for a tap (step 26 is never reached: the stage result's OK ends
	// the stage first); H = a tap anywhere (the balloon), N = a tap on the step's NextCheck.
	const string FirstStageTaps = "HNNNNNNHNHNNNNNHHNNNNNHHN";
	// The office's 19 steps.
	const string OfficeTaps = "HHNHHHHNHHNHNHHHNHH";

	static void Steps(GameRun run, string strTaps)
	{
		foreach (char c in strTaps)
			run.Do(c == 'H' ? "tap HelperText" : "tap NextCheck", "wait 4");
	}

	// A new save at the stage-select tutorial, then its FirstStart and the stage's opening talk.
	static void StartFirstStage(GameRun run)
	{
		run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 3");
		Assert.Contains(StringTable.GetDataID(100).Replace("<n", "\n"), run.Screen);
		Assert.True(run.GC.TutorialScene.Stage_01_Select_Image.activeSelf);
		run.Do("tap FirstStart", "wait 5", "tap HelperText", "wait 3", "tap HelperText", "wait 4");
	}

	[Fact]
	public void FirstStageTutorial_FromFirstStart_SavesTutorialDone()
	{
		string strSavePath;
		using (GameRun run = new GameRun())
		{
			StartFirstStage(run);
			Assert.True(run.GC.DoingTutorial());
			Steps(run, FirstStageTaps);

			Assert.False(run.GC.DoingTutorial());
			Assert.Equal(1, run.GI.WasDoneTutorial());
			Assert.True(run.GI.AlreadyHasItem(3) && run.GI.AlreadyHasItem(4) && run.GI.AlreadyHasItem(5));
			Assert.Equal((int)Constants.Stage.Clear, run.GI.GetStageInfo(0).SubStageClearInfo[0]);
			strSavePath = run.strSavePath;
		}
		using (GameRun run = new GameRun(strSavePath: strSavePath))
		{
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 3");
			Assert.Equal(1, run.GI.WasDoneTutorial());
			Assert.False(run.GC.TutorialScene.Stage_01_Select_Image.activeSelf);
		}
	}

	[Fact]
	public void OfficeTutorial_FromAreaZeroCleared_SavesOfficeDone()
	{
		string strSavePath;
		using (GameRun run = new GameRun())
		{
			// Area 0 played from a new save: the first stage's tutorial, then stages 2 to 5.
			StartFirstStage(run);
			Steps(run, FirstStageTaps);
			PlayStage(run, 1, "Nature", "Stone", "Nature", "Stone", "Fire", "Spark", "Nature", "Dry Grass", "Fire", "Campfire", "Nature", "Branch");
			PlayStage(run, 2, "Nature", "Clay", "Fire", "Campfire");
			PlayStage(run, 3, "Nature", "Vine", "Nature", "Vine", "Nature", "Branch", "Fabric", "Rope");
			PlayStage(run, 4, "Timber", "Log", "Timber", "Log", "Timber", "Plank", "Fabric", "Rope", "Timber", "Plank", "Building", "Mud Brick");
			Assert.True(run.GC.GameTutorialScene.DoingOfficeTutorial());
			ulong iCoin = run.GI.GetCoin();
			ulong iGem = run.GI.GetGem();

			Steps(run, OfficeTaps);

			Assert.False(run.GC.DoingTutorial());
			Assert.Equal(1, run.GI.WasDoneOfficeTutorial());
			Assert.Equal(4, run.GI.GetLabItemData(0).ItemID);
			Assert.Equal(iGem - LabItemTable.GetDataID(0).UnLockPrice, run.GI.GetGem());
			Assert.Equal(iCoin + RecipeTable.GetDataID(4).Coin, run.GI.GetCoin());
			Assert.False(MyGameManager.GetIM().IsTouchDisable());
			strSavePath = run.strSavePath;
		}
		using (GameRun run = new GameRun(strSavePath: strSavePath))
		{
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 3");
			Assert.Equal(1, run.GI.WasDoneOfficeTutorial());
			Assert.False(run.GC.DoingTutorial());
		}
	}

	// A stage chosen on the map, its opening talk, the pairs (left category, item, right category, item) and the result taken.
	static void PlayStage(GameRun run, int iStage, params string[] pairs)
	{
		run.Do("wait 3", "call SceneStage SelectSubStage " + iStage, "wait 4", "tap HelperText", "wait 3", "tap HelperText", "wait 3");
		for (int i = 0; i < pairs.Length; i += 4)
			Combine(run, pairs[i], pairs[i + 1], pairs[i + 2], pairs[i + 3]);
		run.Do("wait 3", "click ResultMessage/btnOk", "wait 2");
	}

	static void Combine(GameRun run, string strLCategory, string strLItem, string strRCategory, string strRItem)
	{
		run.Do("click LCategory/" + strLCategory, "wait 1", "tap LItemView/" + strLItem, "wait 0.5",
			"click RCategory/" + strRCategory, "wait 1", "tap RItemView/" + strRItem, "wait 3", "click NewMessage/btnOk", "wait 5");
	}

	[Fact]
	public void EscapeDuringTutorial_Opens1004_AndItsOkPutsTheBlockBack()
	{
		using (GameRun run = new GameRun())
		{
			StartFirstStage(run);
			Assert.True(run.GC.GameTutorialScene.ObjectTutorialLock.activeSelf);

			run.Do("key Escape");
			Assert.Equal(1004, run.GC.mMessagePopup.iMsgType);
			Assert.True(run.GC.mMessagePopup.gameObject.activeSelf);
			Assert.False(run.GC.GameTutorialScene.ObjectTutorialLock.activeSelf);

			run.Do("call MessagePopup Ok");
			Assert.False(run.GC.mMessagePopup.gameObject.activeSelf);
			Assert.True(run.GC.GameTutorialScene.ObjectTutorialLock.activeSelf);
			Assert.True(run.GC.DoingTutorial());
		}
	}
}
