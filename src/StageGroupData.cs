/// <summary>
/// One row of the ObjectGroup table: an item of a stage group. Type 0 is a starting item, types
/// 1 and 2 (STAGE_GROUP_TYPE) are items the stage asks for.
/// </summary>
public class StageGroupData
{
	public int GroupID;
	public int Type;
	public int ObjectID;
	public int Reward;
	public string PrefabName;
}
