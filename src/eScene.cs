/// <summary>
/// Scene numbers as GameController.TutorialSceneChange takes them.
/// </summary>
public enum eScene
{
	eScene_Office = 104,
}
