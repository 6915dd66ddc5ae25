/// <summary>
/// One row of the Area table. UnLockTime is in seconds.
/// </summary>
public class AreaData
{
	public int ID;
	public int NameID;
	public int SummaryID;
	public float UnLockTime;
	public ulong UnLockCoin;
	public string Prefab;
}
