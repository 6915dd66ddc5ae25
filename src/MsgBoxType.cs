/// <summary>
/// String IDs that SceneStage passes as the message of ShowMessageBox: 54 is the coins-short
/// message of box 1011, 92 asks whether to start over the stage whose run is kept.
/// </summary>
public static class MsgBoxType
{
	public const int MBT_OK = 54;
	public const int MBT_YESNO = 92;
}
