/// <summary>
/// Scene numbers for GameController.SelectScene.
/// </summary>
public static class GameControll
{
	public static class SCENENUM
	{
		public const int MAINMENU = 100;
	}
}
