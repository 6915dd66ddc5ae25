public static class Constants
{
	/// <summary>
	/// State of an area (SaveStageInfo.StageClearInfo) and of a stage (SubStageClearInfo); 0 is
	/// an area not reached yet. SceneStage builds the areas at Start or above and shows the stages
	/// at Clear or above.
	/// </summary>
	public enum Stage
	{
		Lock = 1,
		Unlock = 2,
		Start = 5,
		Clear = 10,
	}

	/// <summary>
	/// GameData.OfficeTutorial: 0 is not done yet.
	/// </summary>
	public enum Tutorial
	{
		Clear = 1,
	}
}
