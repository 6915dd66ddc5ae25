/// <summary>
/// Pairs an equipment ID with its unlock price.
/// </summary>
public class LabItemData 
{
	public int EquipID;
	public ulong UnLockPrice;

	public LabItemData () { }
}
