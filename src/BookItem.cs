using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One invention row of the book. In select mode (opened from an office slot) a press registers
/// the invention in that slot.
/// </summary>
public class BookItem : MonoBehaviour
{
	public Image ItemIcon;
	public Image ItemGrade;
	public Text ItemName;

	private int iItemID;
	private bool bSelectedMode;

	public void SetItemIcon(RecipeData pData, bool bIsSelectedMode)
	{
		iItemID = pData.ID;
		bSelectedMode = bIsSelectedMode;

		ItemIcon.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
		ItemGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);
		ItemName.text = StringTable.GetDataID(pData.NameID);
	}

	public void ItemClick()
	{
		// Ignored during the tutorial, which registers its own item.
		if (bSelectedMode == false || MyGameManager.GetIM().IsTouchDisable() == true)
			return;

		MyGameManager.GetGC().RegistItem(iItemID);
	}
}
