/// <summary>
/// StageGroupData.Type of the items a stage asks for: ITEM_EQUIP items also stand on the stage.
/// </summary>
public enum STAGE_GROUP_TYPE
{
	ITEM_USE = 1,
	ITEM_EQUIP = 2,
}
