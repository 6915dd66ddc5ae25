using UnityEngine;

/// <summary>
/// Static access to the game's managers, and the run of a story stage left unfinished, kept in
/// memory until the stage is started again or the lobby resets.
/// </summary>
public static class MyGameManager
{
	static GameController m_GameController;
	static MyInputManager m_InputManager;
	static MyGameInfo m_InitGameInfo;

	static SaveCurStageInfo m_CurStageInfo = new SaveCurStageInfo();

	/// <summary>
	/// Sets MyGameInfo up once, whichever scene calls first; later calls do nothing. A destroyed
	/// MyGameInfo compares equal to null, so its replacement is set up again.
	/// </summary>
	public static void Init()
	{
		if (m_InitGameInfo != null)
			return;

		m_InitGameInfo = GetGI();
		m_InitGameInfo.Init();
	}

	public static GameController GetGC()
	{
		if (m_GameController == null)
			m_GameController = Object.FindObjectOfType<GameController>();

		return m_GameController;
	}

	public static MyGameInfo GetGI()
	{
		return Singleton<MyGameInfo>.Instance;
	}

	public static MyInputManager GetIM()
	{
		if (m_InputManager == null)
			m_InputManager = Object.FindObjectOfType<MyInputManager>();

		return m_InputManager;
	}

	public static StaticData GetSD()
	{
		return Singleton<StaticData>.Instance;
	}

	public static void GameSave()
	{
		GetGI().GameInfoFileSave();
	}

	public static void GA_LogEvent(string strCategory, string strAction, string strLabel, long lValue)
	{
		_Debug.Log("GA_LogEvent : " + strCategory + " / " + strAction + " / " + strLabel + " / " + lValue.ToString());
	}

	public static void Exit()
	{
		_Debug.Log("MyGameManager.Exit");
	}

	/// <summary>
	/// Keeps the stage being played (current area and stage) with its quest items; the list is
	/// copied because SceneGame clears its own when a stage starts.
	/// </summary>
	public static void CurStageSave(SceneGame pScene)
	{
		m_CurStageInfo = new SaveCurStageInfo();
		m_CurStageInfo.iCurArea = GetGI().GetCurrentAreaID();
		m_CurStageInfo.iCurStage = GetGI().GetCurrentStageID();
		m_CurStageInfo.stageQuestItem.AddRange(pScene.StageQuestItem);
	}

	public static SaveCurStageInfo GetCurStageSaveData()
	{
		return m_CurStageInfo;
	}

	/// <summary>
	/// 0: no run is kept, 1: a run of another stage is kept, 2: this stage's run is kept.
	/// </summary>
	public static int ReLoadStage(int iAreaID, int iStageID)
	{
		return m_CurStageInfo.CheckReLoad(iAreaID, iStageID);
	}

	public static void ResetSaveInfo()
	{
		m_CurStageInfo = new SaveCurStageInfo();
	}
}
