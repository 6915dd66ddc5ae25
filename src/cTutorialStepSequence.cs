/// <summary>
/// SceneTutorial's names for the steps of TUTORIAL_SEQUENCE (ManagementTutorial.cs).
/// </summary>
public static class cTutorialStepSequence
{
	public static class eSEQ
	{
		public const TUTORIAL_SEQUENCE INIT = TUTORIAL_SEQUENCE.none;
		public const TUTORIAL_SEQUENCE SELECT_001 = TUTORIAL_SEQUENCE.phase_select_001;
		public const TUTORIAL_SEQUENCE SELECT_002 = TUTORIAL_SEQUENCE.phase_select_002;
	}
}
