using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests play one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the README does, in process: a fresh save folder, the game server stand-in on a free
// loopback port (or none), the Player's scene table and its first scene; then takes the Player's typed commands.
public sealed class GameRun : IDisposable
{
	public readonly string strSavePath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public GameServer pServer;

	public GameRun(bool bServer = true, string strAcceptedVersion = null, string strUser = null, string strSavePath = null, string[] coupons = null)
	{
		if (strSavePath != null)
			this.strSavePath = strSavePath;
		Directory.CreateDirectory(this.strSavePath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", this.strSavePath);
		Environment.SetEnvironmentVariable("SOCIAL_USER", strUser);
		string strURL = null;
		if (bServer)
		{
			pServer = new GameServer(new[] { strAcceptedVersion ?? CurrentBundleVersion.version_sha1 }, coupons ?? GameServer.DefaultCoupons);
			strURL = "http://127.0.0.1:" + pServer.Start(0) + "/";
		}
		Environment.SetEnvironmentVariable("GAME_URL", strURL);
		EngineHost.Reset();
		SceneTable.Install();
		EngineHost.LoadScene(SceneTable.FirstScene);
		EngineHost.Frame();
	}

	// Typed commands, each of which must be done.
	public void Do(params string[] commands)
	{
		foreach (string strCommand in commands)
			Assert.Null(Program.Command(strCommand));
	}

	public string Screen { get { return Program.Show(); } }

	public GameController GC { get { return MyGameManager.GetGC(); } }

	public MyGameInfo GI { get { return MyGameManager.GetGI(); } }

	public void Dispose()
	{
		EngineHost.Reset();
		if (pServer != null)
			pServer.Stop();
	}
}
