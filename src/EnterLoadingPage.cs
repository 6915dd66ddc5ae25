/*
 * A scene-surviving singleton whose StartSceneLoad switches to the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterLoadingPage : Singleton<EnterLoadingPage>
{
	public void StartSceneLoad(string strSceneName)
	{
		SceneManager.LoadScene(strSceneName);
	}
}
