/// <summary>
/// One row of the Recipe table. StuffID_01 and StuffID_02 are the two items combined into this
/// one; a negative StuffID_01 marks an item that no combination makes.
/// </summary>
public class RecipeData
{
	public int ID;
	public int Category;
	public int Grade;
	public int NameID;
	public int SummaryID;
	public int StuffID_01;
	public int StuffID_02;
	public string Prefab;
	public ulong Coin;
	public float Time;
	public ulong Lab_Point;
}
