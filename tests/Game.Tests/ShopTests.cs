/*
 * Checks the shop's coin purchases, free-gem video and gem packs, and the video on a stage result.
 * ToLobby passes the title and redeems the stage-jump coupon and any extra codes through
 * GameController.CheckCoupon directly. ToShopWithVideo enters the shop twice, with the map in
 * between, because the first entry only starts the ads and the second finds a video ready. Gem
 * packs pay only after InAppBilling.bTestPayNext is set.
 */
using System;
using System.Linq;
using Xunit;

// Issue 12: the shop (coins for gems, the free-gem video, gem packs) and the stage result's video.
public class ShopTests
{
	// A guest past the tutorial (the stage-jump coupon), with the coupons given, in the lobby.
	static void ToLobby(GameRun run, params string[] coupons)
	{
		run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 6");
		// The stage coupon always comes first so that the tutorial is over before any extra
		// coupon.
		foreach (string strCoupon in new[] { "S1s51a" }.Concat(coupons))
			run.Do("call GameController CheckCoupon " + strCoupon, "wait 2", "call MessagePopup Ok", "wait 1");
	}

	// The first entry initialises the ads; the second finds a video ready.
	static void ToShopWithVideo(GameRun run)
	{
		run.Do("call GameController SelectSceneMenu 102", "wait 1", "call GameController SelectSceneMenu 100", "wait 1",
			"call GameController SelectSceneMenu 102", "wait 1");
	}

	[Fact]
	public void CoinsForGems_AreSaved()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run, "G1g11c");
			// Pack 1 takes 10 of the 100 gems and adds 1000 coins.
			run.Do("call GameController SelectSceneMenu 102", "call SceneShop AddCoin 1");
			Assert.Equal(90UL, run.GI.GetGameData.iCash);
			Assert.Equal(1000UL, run.GI.GetGameData.iMoney);

			// A second run on the same folder. Its constructor resets the engine, so only run2's
			// state is read afterwards.
			using (GameRun run2 = new GameRun(true, null, null, run.strSavePath))
			{
				run2.Do("wait 4");
				Assert.Equal(90UL, run2.GI.GetGameData.iCash);
				Assert.Equal(1000UL, run2.GI.GetGameData.iMoney);
			}
		}
	}

	[Fact]
	public void CoinsForGems_ShortOfGems_ShowsTheMessage()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run);
			run.Do("call GameController SelectSceneMenu 102", "call SceneShop AddCoin 1");
			// With no gems, message 53 is shown and no coins are added.
			Assert.Contains("mMessagePopup/MessageText: " + StringTable.GetDataID(53), run.Screen);
			Assert.Equal(0UL, run.GI.GetGameData.iMoney);
		}
	}

	[Fact]
	public void FreeGemVideo_GivesTenGemsThenWaits()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run);
			run.Do("call GameController SelectSceneMenu 102");
			// On the first entry the ads are still starting, so the lock message 86 is shown.
			Assert.Contains("textShopLockMsg: " + StringTable.GetDataID(86), run.Screen);

			run.Do("call GameController SelectSceneMenu 100", "wait 1", "call GameController SelectSceneMenu 102", "wait 1");
			Assert.DoesNotContain("textShopLockMsg", run.Screen);
			run.Do("call SceneShop FreeGemToMovie", "wait 1", "call SceneShop FreeGemToMovie");
			Assert.Equal(10UL, run.GI.GetGameData.iCash);
			// After the video pays 10 gems, the 15-minute wait starts and shows as 00:14:5x.
			Assert.Contains("textFreeMovieCount: 00:14:5", run.Screen);
			Assert.False(MyGameManager.GetIM().IsTouchDisable());
		}
	}

	[Fact]
	public void FreeGemVideo_CooldownEndsInTheShop()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run);
			// The last video is set 15 min less 3 s ago, so the wait ends 3 s from now.
			run.GI.GetGameData.BinaryTimeFreeGemToMovie = DateTime.Now.AddSeconds(3 - 15 * 60).ToBinary();
			ToShopWithVideo(run);
			run.Do("call SceneShop FreeGemToMovie");
			// Still waiting: no gems yet.
			Assert.Equal(0UL, run.GI.GetGameData.iCash);

			run.Do("wait 3", "call SceneShop FreeGemToMovie");
			Assert.Equal(10UL, run.GI.GetGameData.iCash);
		}
	}

	[Fact]
	public void GemPack_GivesGemsOnlyWhenPaid()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run);
			run.Do("call GameController SelectSceneMenu 102", "call SceneShop AddGem 5");
			Assert.Equal(0UL, run.GI.GetGameData.iCash);

			// The next gem purchase is treated as paid, and pack 5 then gives 100 gems.
			InAppBilling.bTestPayNext = true;
			run.Do("call SceneShop AddGem 5");
			Assert.Equal(100UL, run.GI.GetGameData.iCash);
		}
	}

	// Stage 5 (area 1, stage 0) pays 150 coins and 2 gems: hoe = plank + stone, field = hoe + seed.
	[Fact]
	public void StageVideo_TriplesTheGems()
	{
		using (GameRun run = new GameRun())
		{
			ToLobby(run);
			ToShopWithVideo(run);
			run.Do("call GameController SelectSceneMenu 100", "wait 1", "call SceneStage SelectSubStage 0", "wait 5",
				"tap Talk_balloon_L", "wait 3", "tap Talk_balloon_L", "wait 3",
				"click LCategory/Timber", "click RCategory/Nature", "wait 1", "tap LItemView/Plank", "wait 1", "tap RItemView/Stone", "wait 5",
				"click NewMessage/btnOk", "wait 2",
				"click LCategory/Farming", "click RCategory/Farming", "wait 1", "tap LItemView/Hoe", "wait 1", "tap RItemView/Seed", "wait 5",
				"click NewMessage/btnOk", "wait 5");
			Assert.True(run.GC.GameScene.ResultMessage.NewGamePopUp.activeInHierarchy);
			// First clear of this stage, so the new-game result shows, not the replay one.
			Assert.False(run.GC.GameScene.ResultMessage.ReGamePopUp.activeInHierarchy);

			run.Do("call StoryResultMessage ShowAds", "click ResultMessage/btnOk", "wait 3");
			// The video triples the stage's 2 gems to 6, while the 150 coins stay as they were.
			Assert.Equal(6UL, run.GI.GetGameData.iCash);
			Assert.Equal(150UL, run.GI.GetGameData.iMoney);
		}
	}
}
