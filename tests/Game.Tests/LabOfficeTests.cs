/*
 * Drives the lab, the book and the office through GameRun's typed commands, then checks the save,
 * the coins, the gems and the screen text after each step. Most tests start from AllAreasCleared,
 * which passes the title and redeems the all-areas stage coupon through Coupon. Further coupons
 * from Coupons then add coins or gems before a scene is selected. Two tests open a second GameRun
 * on the same save folder, after the first is disposed, to check what was written to disk.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Issue 11: the lab (mode 101), the book (103) and the office (104).
public class LabOfficeTests
{
	// A game past the title with all ten areas cleared (the coupon's stage jump to stage 50): the lab and the office are open.
	static GameRun AllAreasCleared(string strUser = null)
	{
		// Only the codes in Coupons are handed to the server, so every later Coupon call in these
		// tests must use one of them.
		GameRun run = new GameRun(true, null, strUser, null, Coupons);
		// The first wait lets loading reach the title, and GoMainScene 1 picks English, so the
		// screen text matched below is English. The second wait lets the stage map come up before
		// the coupon popup opens.
		run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 2");
		Coupon(run, "S1s51b");
		return run;
	}

	// The server's coupons for these tests: stage jumps to stage 50 (all areas cleared) and 4, coins and gems.
	static readonly string[] Coupons = { "S1s51b", "S1s41a", "C1c51d", "C1c32c", "G1g11c", "G1g21c", "G1g91d" };

	static void Coupon(GameRun run, string strCode)
	{
		// Do asserts that every command succeeds, so a missing popup fails here. The wait gives
		// the server's answer time to arrive, and the last Ok closes the reward message.
		run.Do("call GameController ShowCouponPopup", "call CouponPopup Ok " + strCode, "wait 1", "call MessagePopup Ok");
	}

	static bool TouchOn()
	{
		// Tests assert this after a flow ends, so a popup or animation that still holds touch
		// fails the test.
		return !MyGameManager.GetIM().IsTouchDisable();
	}

	[Fact]
	public void Lab_NewInventionAfterAStoryStage_IsSavedAndListed()
	{
		// Declared outside the using so that the second run can reopen the folder after the first
		// has been disposed.
		string strSavePath;
		using (GameRun run = AllAreasCleared())
		{
			strSavePath = run.strSavePath;
			// Area 10's first stage again: branch + branch, then kite frame + cloth make the kite on the screen.
			run.Do("call GameController SelectScene 100", "wait 2", "call SceneStage SelectSubStage 0", "wait 4",
				"tap HelperText", "wait 3", "tap HelperText", "wait 3",
				"click LCategory/Nature", "click RCategory/Nature", "wait 1", "tap LItemView/Branch", "tap RItemView/Branch", "wait 3",
				"click NewMessage/btnOk", "wait 2",
				"click LCategory/Flight", "click RCategory/Fabric", "wait 1", "tap LItemView/Kite Frame", "tap RItemView/Cloth", "wait 3",
				"click NewMessage/btnOk", "wait 5", "click ResultMessage/btnOk", "wait 3");
			// Taken after the stage reward is paid, so the equality below shows that the lab
			// invention itself pays no coins.
			ulong iCoin = run.GI.GetCoin();

			// Iron plate + lever make the axe, an invention no stage asks for.
			run.Do("call GameController SelectScene 101", "wait 2", "click LCategory/Metal", "click RCategory/Machines", "wait 1",
				"tap LItemView/Iron Plate", "tap RItemView/Lever", "wait 3");
			Assert.Contains("NewMessage/IconName: Axe", run.Screen);
			run.Do("click NewMessage/btnOk", "wait 2");

			// 128 is the axe, the same ID that FindItem looks for in the Tools carousel below.
			Assert.True(run.GI.AlreadyHasItem(128));
			Assert.Equal(iCoin, run.GI.GetCoin());
			Assert.True(TouchOn());
			run.Do("click LCategory/Tools", "wait 1");
			Assert.NotNull(run.GC.GameScene.LItemView.FindItem(128));
		}
		// A fresh engine reads the same folder. The axe still being owned shows the invention
		// reached the file, not just memory.
		using (GameRun run = new GameRun(true, null, null, strSavePath))
		{
			run.Do("wait 4");
			Assert.True(run.GI.AlreadyHasItem(128));
		}
	}

	[Fact]
	public void Lab_RefusedPair_CostsBothPrices()
	{
		using (GameRun run = AllAreasCleared())
		{
			// The coin coupon, which SaveOptionsTests shows gives 5000 coins.
			Coupon(run, "C1c51d");
			// Lever + plank make the seesaw, which the player already has.
			run.Do("call GameController SelectScene 101", "wait 2", "click LCategory/Machines", "click RCategory/Timber", "wait 1",
				"tap LItemView/Lever", "tap RItemView/Plank", "wait 2");

			// The lever costs 50 and the plank the rest: 5000 − 4900 = 100 is taken even though
			// nothing new is made.
			Assert.Equal(4900UL, run.GI.GetCoin());
			Assert.Equal(4900UL, run.GC.GetLabCoin());
			// The lab's coin counter follows the player's coins and is shown abbreviated, 4900 as
			// 4.9K.
			Assert.Contains("LabMode/LabCointText: 4.9K", run.Screen);
			Assert.True(TouchOn());
		}
	}

	[Fact]
	public void Lab_InventionsAboveTheCoinsLeftAreGreyed()
	{
		using (GameRun run = AllAreasCleared())
		{
			Coupon(run, "C1c32c");
			run.Do("call GameController SelectScene 101", "wait 2", "click LCategory/Machines", "wait 1");
			// With 150 coins, item 92 costs more than that and is greyed, while item 30 costs 150
			// or less.
			Assert.True(run.GC.GameScene.LItemView.FindItem(92).DontSelectInLab.activeSelf);
			Assert.False(run.GC.GameScene.LItemView.FindItem(30).DontSelectInLab.activeSelf);

			// The lever (50) is picked: of the 150 coins, 100 are left for the other side.
			run.Do("tap LItemView/Lever", "click RCategory/Machines", "wait 1");
			// 150 − 50 for the lever = 100 left for the right side.
			Assert.Equal(100UL, run.GC.GetLabCoin());
			// Item 30 was selectable at 150 but is greyed at 100, so its price is above 100. Item
			// 4 costs 100 or less.
			Assert.True(run.GC.GameScene.RItemView.FindItem(30).DontSelectInLab.activeSelf);
			Assert.False(run.GC.GameScene.RItemView.FindItem(4).DontSelectInLab.activeSelf);
		}
	}

	[Fact]
	public void Book_EquipsAFoundInventionInAnEmptyOfficeSlot()
	{
		using (GameRun run = AllAreasCleared())
		{
			Coupon(run, "G1g11c");
			// Pressing register on a freshly unlocked slot opens the book in select mode (103)
			// instead of equipping anything.
			run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item0/UnLockBtn", "click Row0/Item0/RegItemBtn", "wait 1");
			Assert.Equal(103, run.GC.GameMode);
			Assert.True(run.GC.BookScene.IsSelectMode());
			Assert.Contains("Book_Category(Clone)/CategoryButton/IconName: Timber", run.Screen);

			run.Do("click Timber", "call BookItem@Plank ItemClick", "wait 1");
			Assert.Equal(104, run.GC.GameMode);
			// 18 is the plank. After the pick, the game returns to the office (104) with it in
			// slot 0.
			Assert.Equal(18, run.GI.GetLabItemData(0).ItemID);
			Assert.Contains("Row0/Item0/Has/GainPrice: 50", run.Screen);
			// The equipped plank gives the office its lab points, and the row shows its 50-coin
			// gain.
			Assert.Contains("OfficeScene/LabPoint: 2", run.Screen);
		}
	}

	[Fact]
	public void Book_PagesTheTabsFourAtATime()
	{
		using (GameRun run = new GameRun(coupons: Coupons))
		{
			// Stage 4's save: 8 categories found, two pages of tabs.
			run.Do("wait 4", "call SceneTitle GoMainScene 1", "wait 2");
			Coupon(run, "S1s41a");
			// Two down-scrolls from the first page, with four tabs to a page.
			run.Do("call GameController SelectScene 103", "wait 1", "call SceneBook DownScroll", "call SceneBook DownScroll");
			Transform pTabs = run.GC.BookScene.CategoryContentParent;
			Assert.Equal(8, pTabs.childCount);
			// Tab 4 opens the second page, so it now sits at the top tab position.
			Assert.Equal(-70f, pTabs.GetChild(4).GetComponent<RectTransform>().anchoredPosition.y);

			run.Do("call SceneBook UpScroll");
			// After one up-scroll, tab 0 is back at that position.
			Assert.Equal(-70f, pTabs.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
		}
	}

	[Fact]
	public void Office_UnlockCostsTheSlotsGems()
	{
		using (GameRun run = AllAreasCleared())
		{
			// Only the stage coupon has been redeemed, so the unlock is refused.
			run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item1/UnLockBtn");
			Assert.Contains("MessageText: Not enough gems.", run.Screen);
			// -1 marks a locked slot, and 0 an open slot with nothing equipped (checked below).
			Assert.Equal(-1, run.GI.GetLabItemData(1).ItemID);

			run.Do("call MessagePopup Ok");
			Coupon(run, "G1g11c");
			run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item1/UnLockBtn");
			Assert.Equal(90UL, run.GI.GetGem());
			Assert.Equal(0, run.GI.GetLabItemData(1).ItemID);
			Assert.Contains("Row0/Item1/NotHas/ItemRegText: Register an invention", run.Screen);
		}
	}

	[Fact]
	public void Office_EarnsEachTimeAndPaysOnATap()
	{
		using (GameRun run = AllAreasCleared())
		{
			// The plank (50 coins every 60 s) started 61 s ago on the device clock.
			run.GI.OpenItemSlot(0, 0);
			// 61 s is just past the plank's 60 s period, so the slot reads Done.
			run.GI.SetLabItem(0, 18, DateTime.Now.AddSeconds(-61).ToBinary());
			run.Do("call GameController SelectScene 104", "wait 1");
			Assert.Contains("Row0/Item0/Has/TimeText: Done!", run.Screen);

			run.Do("click Row0/Item0/GainBtn", "wait 2");
			Assert.Equal(50UL, run.GI.GetCoin());
			// Collecting restarts the 60 s period. After the wait, the countdown shows 00:00:5x,
			// and the prefix leaves the exact second open.
			Assert.Contains("Row0/Item0/Has/TimeText: 00:00:5", run.Screen);
			// The stored start time is reset to about now. 10 s allows for the waits.
			Assert.True((DateTime.Now - DateTime.FromBinary(run.GI.GetLabItemData(0).BinaryStartTime)).TotalSeconds < 10);
			// Not ready again yet: no collect button.
			Assert.NotNull(Program.Command("click Row0/Item0/GainBtn"));
		}
	}

	[Fact]
	public void OfficePopup_FinishNowAndRemove_CostGems()
	{
		using (GameRun run = AllAreasCleared())
		{
			Coupon(run, "G1g21c");
			run.GI.OpenItemSlot(0, 0);
			// Started just now, so the plank is not ready and the popup offers to finish it for 10
			// gems.
			run.GI.SetLabItem(0, 18, DateTime.Now.ToBinary());
			run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item0/ChangeItemBtn", "wait 1");
			Assert.Contains("mOfficeMessagePopup/textGetCoinPrice: 10", run.Screen);

			run.Do("call OfficeMessagePopup GetCoin", "wait 2");
			Assert.Equal(190UL, run.GI.GetGem());
			// Finishing now takes the 10 gems and pays the plank's 50 coins at once.
			Assert.Equal(50UL, run.GI.GetCoin());

			run.Do("click Row0/Item0/ChangeItemBtn", "call OfficeMessagePopup UnEquip", "wait 1");
			// Removing the plank takes 100 more gems: 190 → 90.
			Assert.Equal(90UL, run.GI.GetGem());
			Assert.Equal(0, run.GI.GetLabItemData(0).ItemID);
			Assert.Contains("Row0/Item0/NotHas/ItemRegText: Register an invention", run.Screen);
			// Its lab points leave with it.
			Assert.DoesNotContain("OfficeScene/LabPoint: 2", run.Screen);
		}
	}

	[Fact]
	public void Office_LabPointsOfTheEquippedInventions_ReachTheFirstInventorLevel()
	{
		StringWriter pOut = new StringWriter();
		TextWriter pConsole = Console.Out;
		// Achievement reports go to the console, so output is captured while the game runs. The
		// finally restores it even when an assert fails.
		Console.SetOut(pOut);
		try
		{
			using (GameRun run = AllAreasCleared("tester"))
			{
				// The catapult's 1000 lab points, registered through the book.
				Coupon(run, "G1g11c");
				run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item0/UnLockBtn", "click Row0/Item0/RegItemBtn", "wait 1",
					"click Tools", "call BookItem@Catapult ItemClick", "wait 1");
				Assert.Equal(1000UL, run.GI.GetGameData.iLabPoint);
			}
		}
		finally
		{
			Console.SetOut(pConsole);
		}
		// Checked after the run is disposed and the console is restored. The captured text must
		// name the first inventor achievement with progress 100.
		Assert.Contains("Achievement achievement_inventor_level_1 100", pOut.ToString());
	}

	[Fact]
	public void Office_ScrolledToTheEnd_UnlocksTheSlotItsLabelShows()
	{
		using (GameRun run = AllAreasCleared())
		{
			// 9000 gems; the list's recycled last row shows slots 58..60, slot 60 (ID 59) costs 300.
			Coupon(run, "G1g91d");
			// Two drags of 1700 scroll the 60-slot list to its end, where rows are reused for the
			// last slots.
			run.Do("call GameController SelectScene 104", "wait 1", "drag panel 0 1700", "drag panel 0 1700", "click Row4/Item2/UnLockBtn");
			// The label proves that the clicked Row4/Item2 is slot 60. The data index is 59
			// because the labels count from 1.
			Assert.Contains("panel/Row4/Label2: 60", run.Screen);
			Assert.Equal(0, run.GI.GetLabItemData(59).ItemID);
			// 9000 − 300 = 8700.
			Assert.Equal(8700UL, run.GI.GetGem());
		}
	}

	[Fact]
	public void Book_ScrolledInSelectMode_EquipsTheSeventhInvention()
	{
		using (GameRun run = AllAreasCleared())
		{
			Coupon(run, "G1g11c");
			run.Do("call GameController SelectScene 104", "wait 1", "click Row0/Item0/UnLockBtn", "click Row0/Item0/RegItemBtn", "wait 1",
				"click Tools", "wait 1");
			// Tools: Sling..Catapult fill the six rows; the crossbow comes on a recycled row as the list scrolls.
			Assert.NotNull(Program.Command("call BookItem@Crossbow ItemClick"));
			// The drag brings the crossbow onto a reused row. Clicking it then equips item 66 in
			// slot 0.
			run.Do("drag panel 0 300", "call BookItem@Crossbow ItemClick", "wait 1");
			Assert.Equal(66, run.GI.GetLabItemData(0).ItemID);
		}
	}
}
