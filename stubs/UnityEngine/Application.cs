// Stand-in for the Unity engine: Application, the running program on the Android device the game is built for.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		// The setting PERSISTENT_DATA_PATH, else ~/.local/share/ItemCombineGame; made if missing.
		public static string persistentDataPath
		{
			get
			{
				string strPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(strPath))
					strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "ItemCombineGame");
				Directory.CreateDirectory(strPath);
				return strPath;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isPlaying { get { return true; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}
}
