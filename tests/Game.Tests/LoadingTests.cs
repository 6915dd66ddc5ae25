using System.Globalization;
using Xunit;

// Issue 8: the loading scene into the lobby.
public class LoadingTests
{
	[Fact]
	public void AcceptedBuild_ReachesTheLobbyTitle()
	{
		using (GameRun run = new GameRun())
		{
			run.Do("wait 4");
			Assert.True(run.GC.TitleScene.gameObject.activeSelf);
			Assert.Contains("music: Lobby_BGM_1", run.Screen);
		}
	}

	[Fact]
	public void RefusedBuild_StopsAtTheUpdatePopup()
	{
		using (GameRun run = new GameRun(true, "0000"))
		{
			run.Do("wait 4");
			Assert.True(UnityEngine.Object.FindObjectOfType<MessageVersionPopup>().gameObject.activeSelf);
			// Only the popup can be pressed, and its Ok opens the store and quits.
			Assert.NotNull(Program.Command("call SceneLoading UseGuestDataPopUpResult"));
			run.Do("wait 4");
			Assert.Null(UnityEngine.Object.FindObjectOfType<GameController>());
			run.Do("call MessageVersionPopup Ok");
			Assert.True(UnityEngine.EngineHost.QuitRequested);
		}
	}

	// A coupon check while loading, its answer just after the version's (find 15) or started just after the version's
	// answer (find 1): the accepted build still reaches the title.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CouponCheckWhileLoading_KeepsTheVersionAnswer(bool bAfterVersion)
	{
		using (GameRun run = new GameRun())
		{
			if (bAfterVersion)
				run.Do("wait 0.03");
			run.Do("call BundleVersionChecker CheckCoupon X1", "wait 4");
			Assert.Contains("music: Lobby_BGM_1", run.Screen);
		}
	}

	// Find 13: on a device whose region writes decimals with a comma, the tables still read as written.
	[Fact]
	public void CommaDecimalRegion_ReadsTheShopPrices()
	{
		CultureInfo pCulture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (GameRun run = new GameRun())
			{
				run.Do("wait 4");
				Assert.Equal(0.99f, ShopTable.GetDataID(4).PayValue);
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = pCulture;
		}
	}
}
