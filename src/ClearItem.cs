/*
 * Shows one recipe in a UI slot with its icon, localized name, grade sprite and a "new" marker,
 * then makes the slot visible; SetEmpty hides the slot instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearItem : MonoBehaviour
{
    public Image ItemIcon;  
    public Image ItemGrade;
    public Text ItemName;

    public GameObject NewMark;

    public GameObject Back_On;
    // Use this for initialization
    void Awake ()
    {
	}
    private void Start()
    {
        
    }
    // Update is called once per frame
    void Update ()
    {
	}
    
    public void SetData(RecipeData pData, bool bNew)
    {
        // The icon comes from a Resources folder named after the recipe's prefab. If nothing is
        // found there, the image gets a null sprite.
        ItemIcon.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
        ItemName.text = StringTable.GetDataID(pData.NameID);
        ItemGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);

        NewMark.SetActive(bNew);

        this.gameObject.SetActive(true);
    }
    

    public void SetEmpty()
    {
        // The whole slot is deactivated, not just blanked.
        this.gameObject.SetActive(false);
    }
}
