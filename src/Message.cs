/// <summary>
/// Message box types for GameController.ShowMessageBox.
/// </summary>
public static class Message
{
	public static class MSGBOX_ID
	{
		public const int GAMEQUIT = 1002;
	}
}
