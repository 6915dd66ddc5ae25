/*
 * Plays sign-in, coupons, options, cloud saves and quitting through GameRun, often over two or
 * three runs that share one save folder to check what reached disk. Lobby stops on the stage map.
 * PastTutorial also redeems the stage coupon so that touch and the option button are free. Coupon
 * here leaves the result message open, so each caller first reads its text and then closes it.
 * TouchBack then checks that neither the input manager nor the coupon-check lock still blocks the
 * screen.
 */
using System.IO;
using Xunit;

// Issue 13: saving across restarts, options and sound, coupons, cloud saves, message boxes and quitting;
// issue 8: the guest-data question at sign-in.
public class SaveOptionsTests
{
	// A new game past the title, on the stage map.
	static GameRun Lobby(string strUser = null, string strSavePath = null, bool bServer = true)
	{
		GameRun run = new GameRun(bServer, null, strUser, strSavePath);
		run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 2");
		return run;
	}

	// The stage coupon ends the first tutorial, which holds touch (and so the option button) while it runs.
	static GameRun PastTutorial(string strUser = null)
	{
		GameRun run = Lobby(strUser);
		Coupon(run, "S1s51a");
		// Closes the stage coupon's message, which Coupon leaves open.
		run.Do("call MessagePopup Ok");
		return run;
	}

	static void Coupon(GameRun run, string strCode)
	{
		run.Do("call GameController ShowCouponPopup", "call CouponPopup Ok " + strCode, "wait 1");
	}

	static bool TouchBack(GameRun run)
	{
		// Both blocks must be off. A refused coupon that left either one on would leave the map
		// unusable.
		return !MyGameManager.GetIM().IsTouchDisable() && !run.GC.mCouponCheckLock.activeSelf;
	}

	[Fact]
	public void SavedGame_GoesOnAfterRestart()
	{
		string strSavePath;
		using (GameRun run = PastTutorial())
		{
			strSavePath = run.strSavePath;
			Coupon(run, "G1g11c");
			run.Do("call MessagePopup Ok");
			// Opens slot 0 for 30 gems and equips item 4, so the save holds an office slot.
			run.GI.OpenItemSlot(0, 30);
			run.GI.SetLabItem(0, 4, System.DateTime.Now.ToBinary());
			// CheckSound turns sound off. Apply and the confirming MessagePopup Apply commit the
			// change before the run ends.
			run.Do("call GameController OptionBtnClick 100", "call OptionPopup CheckSound", "call OptionPopup Apply", "call MessagePopup Apply");
		}
		// The save is DES-encrypted, not plain XML.
		byte[] save = File.ReadAllBytes(Path.Combine(strSavePath, "Innovator_guest.dat"));
		// If the save were plain text, its root name would appear in the bytes.
		Assert.DoesNotContain("GameData", System.Text.Encoding.UTF8.GetString(save));

		using (GameRun run = new GameRun(true, null, null, strSavePath))
		{
			run.Do("wait 4");
			GameData pData = run.GI.GetGameData;
			// 100 coupon gems − 30 for the slot = 70.
			Assert.Equal(70UL, pData.iCash);
			Assert.Equal(10, pData.StageUnLock[0].StageClearInfo);
			Assert.Equal(1, pData.CurrentAreaID);
			Assert.Equal(1, pData.tutorial);
			Assert.Equal(4, pData.LabItemList[0].ItemID);
			Assert.True(run.GI.AlreadyHasItem(3));
			// Sound stays off from CheckSound, and the menu is still in English.
			Assert.Equal(0, pData.Sound);
			Assert.Contains("Menu0/name: Story", run.Screen);
			Assert.Contains("music: Lobby_BGM_1", run.Screen);
		}
	}

	[Fact]
	public void Coupons_GiveCoinsGemsAndStage()
	{
		using (GameRun run = Lobby())
		{
			Coupon(run, "C1c51d");
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(94), run.Screen);
			run.Do("call MessagePopup Ok");
			Coupon(run, "G1g11c");
			run.Do("call MessagePopup Ok");
			Coupon(run, "S1s51a");
			run.Do("call MessagePopup Ok");

			// 5000 coins from C1c51d and 100 gems from G1g11c.
			Assert.Equal(5000UL, run.GI.GetCoin());
			Assert.Equal(100UL, run.GI.GetGameData.iCash);
			Assert.Equal(10, run.GI.GetStageInfo(0).StageClearInfo);
			// The stage coupon has cleared area 1 and left area 2's first stage at 5.
			Assert.Equal(5, run.GI.GetStageInfo(1).SubStageClearInfo[0]);
			// Back on the stage map (mode 100) once every message is closed.
			Assert.Equal(100, run.GC.GameMode);
			Assert.True(TouchBack(run));
		}
	}

	[Fact]
	public void Coupons_UsedOrUnknown_ShowTheirMessages()
	{
		using (GameRun run = Lobby())
		{
			Coupon(run, "C1c51d");
			run.Do("call MessagePopup Ok");
			Coupon(run, "C1c51d");
			// A code already used shows message 95 instead of paying again.
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(95), run.Screen);
			run.Do("call MessagePopup Ok");
			Assert.True(TouchBack(run));

			Coupon(run, "X1c51d");
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(96), run.Screen);
			run.Do("call MessagePopup Ok");
			Assert.True(TouchBack(run));
			// Only the first redemption paid: the coins stay at 5000.
			Assert.Equal(5000UL, run.GI.GetCoin());
		}
	}

	// Codes the server accepts but whose reward cannot be read (short, a letter for a digit, a zero divisor,
	// a capital power letter) are refused as unknown codes are.
	[Fact]
	public void Coupons_Unreadable_AreRefused()
	{
		string[] codes = { "C1", "C1cx1d", "C1c50d", "C1c51A" };
		// These codes are the server's accepted list, so the refusal comes from reading the
		// reward, not from the server.
		using (GameRun run = new GameRun(true, null, null, null, codes))
		{
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 2");
			foreach (string strCode in codes)
			{
				Coupon(run, strCode);
				Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(96), run.Screen);
				run.Do("call MessagePopup Ok");
				Assert.True(TouchBack(run));
			}
			// None of the codes paid anything.
			Assert.Equal(0UL, run.GI.GetCoin());
		}
	}

	[Fact]
	public void Coupon_WithoutServer_ShowsTheNetworkMessage()
	{
		// With no server, GAME_URL is unset and the check cannot reach anyone.
		using (GameRun run = Lobby(null, null, false))
		{
			Coupon(run, "C1c51d");
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(98), run.Screen);
			run.Do("call MessagePopup Ok");
			Assert.True(TouchBack(run));
			Assert.Equal(0UL, run.GI.GetCoin());
		}
	}

	[Fact]
	public void EscapeOnTheMap_QuitsThroughExitScene()
	{
		string strSavePath;
		using (GameRun run = PastTutorial())
		{
			strSavePath = run.strSavePath;
			// Coins are added directly, so that the restart below shows the quit path saved them.
			run.GI.AddCoin(500);
			// In the shop, Escape only returns to the map (mode 100).
			run.Do("call GameController SelectScene 102", "key Escape");
			Assert.Equal(100, run.GC.GameMode);
			// On the map, Escape opens the quit box (message 56).
			run.Do("key Escape");
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(56), run.Screen);
			run.Do("call MessagePopup Apply", "wait 1");
			Assert.True(UnityEngine.EngineHost.QuitRequested);
		}
		using (GameRun run = new GameRun(true, null, null, strSavePath))
		{
			run.Do("wait 4");
			// The 500 coins survive the restart, so quitting through the box saved the game.
			Assert.Equal(500UL, run.GI.GetCoin());
		}
	}

	[Fact]
	public void LanguageAndMusic_ChangeThroughOptions()
	{
		using (GameRun run = PastTutorial())
		{
			// SelectLanguage 0 switches away from English, and CheckBGM turns the music off.
			run.Do("call GameController OptionBtnClick 100", "call OptionPopup SelectLanguage 0", "call OptionPopup CheckBGM", "call OptionPopup Apply", "call MessagePopup Apply");

			Assert.Equal(0, run.GI.GetLanguage());
			Assert.Contains("Menu0/name: " + StringTable.GetDataID(20), run.Screen);
			Assert.DoesNotContain("Menu0/name: Story", run.Screen);
			// No music line means the background music stopped.
			Assert.DoesNotContain("music:", run.Screen);
			Assert.False(run.GC.IsOptionOn());
			Assert.False(MyGameManager.GetIM().IsTouchDisable());
		}
	}

	[Fact]
	public void CloudSave_LoadsBackTheAccountsGame()
	{
		// Runs with the account u1, since a guest is asked to sign in first (see the next test).
		using (GameRun run = PastTutorial("u1"))
		{
			// The cloud copy is taken before the gem coupon.
			run.Do("call GameController OptionBtnClick 100", "call OptionPopup SaveToCloudInOption", "call OptionPopup Close");
			Coupon(run, "G1g11c");
			run.Do("call MessagePopup Ok", "call GameController OptionBtnClick 100", "call OptionPopup LoadFromCloudInOption", "call MessageLoadCloudDataPopup Ok");

			// Loading from the cloud brings back the copy without the 100 gems, while the stage
			// progress stays.
			Assert.Equal(0UL, run.GI.GetGameData.iCash);
			Assert.Equal(10, run.GI.GetStageInfo(0).StageClearInfo);
			Assert.False(MyGameManager.GetIM().IsTouchDisable());
		}
	}

	[Fact]
	public void CloudSave_AsksAGuestToSignIn()
	{
		using (GameRun run = PastTutorial())
		{
			run.Do("call GameController OptionBtnClick 100", "call OptionPopup SaveToCloudInOption");
			Assert.Contains("mSaveCloudDataPopup/MessageText: " + StringTable.GetDataID(149), run.Screen);
		}
	}

	// Issue 8: signed in with a guest save on the device, the player chooses which progress goes on.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SignedInWithGuestSave_AsksWhichToKeep(bool bKeepGuest)
	{
		string strSavePath;
		// First run: the u1 account's save, with 100 gems.
		using (GameRun run = Lobby("u1"))
		{
			strSavePath = run.strSavePath;
			Coupon(run, "G1g11c");
			run.Do("call MessagePopup Ok");
		}
		// Second run: a guest save in the same folder, with 5000 coins.
		using (GameRun run = Lobby(null, strSavePath))
		{
			Coupon(run, "C1c51d");
			run.Do("call MessagePopup Ok");
		}
		using (GameRun run = new GameRun(true, null, "u1", strSavePath))
		{
			run.Do("wait 1");
			// Signing in as u1 with a guest file present raises the question.
			Assert.True(UnityEngine.Object.FindObjectOfType<SceneLoading>().mUseGuestDataPopup.IsShowBox());
			run.Do("call MessageUseGuestDataPopup " + (bKeepGuest ? "Ok" : "Cancel"), "wait 4");

			Assert.True(run.GC.TitleScene.gameObject.activeSelf);
			// Keeping the guest data brings its 5000 coins. Cancelling brings the account's 100
			// gems instead.
			Assert.Equal(bKeepGuest ? 5000UL : 0UL, run.GI.GetCoin());
			Assert.Equal(bKeepGuest ? 0UL : 100UL, run.GI.GetGameData.iCash);
			Assert.Equal("u1", run.GI.GetGameData.strAccountName);
			// Either way, the guest file is gone and the data belongs to u1.
			Assert.False(File.Exists(Path.Combine(strSavePath, "Innovator_guest.dat")));
		}
	}

	// Cancel with no account file on the device starts the account anew: no office slot of the guest's stays open.
	[Fact]
	public void SignedInWithGuestSave_CancelWithoutAccountFile_StartsANewGame()
	{
		string strSavePath;
		using (GameRun run = Lobby())
		{
			strSavePath = run.strSavePath;
			run.GI.OpenItemSlot(0, 0);
			// Writes the opened slot into the guest file before the run ends.
			MyGameManager.GameSave();
		}
		using (GameRun run = new GameRun(true, null, "u2", strSavePath))
		{
			run.Do("wait 1", "call MessageUseGuestDataPopup Cancel", "wait 4");
			// No slot is kept: the account starts anew.
			Assert.Equal(0, run.GI.GetGameData.LabItemSize);
		}
	}
}
