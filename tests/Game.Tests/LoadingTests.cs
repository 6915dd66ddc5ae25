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
}
