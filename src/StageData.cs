/// <summary>
/// One row of the Stage table.
/// </summary>
public class StageData
{
	public int ID;
	public int AreaID;
	public int NameID;
	public int SummaryID;
	public int StageObjectID;
	public string Prefab;
	public int HintGem;
	public ulong GetCoin;
	public int GetGem;
}
