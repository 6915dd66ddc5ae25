// Stand-in for the Unity engine: SceneManager (the load happens at the start of the next frame).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			EngineHost.QueueSceneLoad(sceneName);
		}
	}
}
