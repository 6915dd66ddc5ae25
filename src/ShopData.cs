/// <summary>
/// One row of the Shop table.
/// </summary>
public class ShopData
{
	public int ItemID;
	public int NameID;
	public int PayType;
	public float PayValue;
	public int ChargeValue;
}
