/// <summary>
/// String IDs that SceneStage passes as the title of ShowMessageBox (its message comes from
/// MsgBoxType), as the other message boxes have title 55.
/// </summary>
public static class SystemTableIndex
{
	public const int desc_cash_coin_short = 55;
	public const int desc_load_chk_str = 55;
}
