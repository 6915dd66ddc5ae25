/*
 * Drives one category button: SetItemData loads its normal and selected sprites and its label, and
 * Selected swaps between those sprites and toggles the highlight effect. The item can be
 * reparented under another Transform and later returned, either at once or with an iTween move.
 * During a move that this class tweens, IsMove reports true until iTween calls MoveEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryItem : MonoBehaviour {
	public Image IconImage;
	public Button CategoryButton;	
    public Text IconName;    
    public GameObject SelectEffect;

	public int CategoryID = 0;
	Sprite NormalIcon;
	Sprite SelectedIcon;

    float fTime = 0.0f;
    float fTimeValue = 0.0f;
    /// <summary>
    /// Home position used by RePos and RePosTween; no method in this class writes it, so it must be
    /// assigned from outside.
    /// </summary>
    public Vector3 vFirstLocation = Vector3.zero;
    Vector3 vLastLocation = Vector3.zero;
    float fMaxTime = 0.25f;
    bool bReMove = false;

	void Update () {
	}

    // 아이템 초기화 세팅
    public void SetItemData(int iCategoryID)
	{
		CategoryID = iCategoryID;
		// Category IDs are one-based while the sprite lookups take a zero-based index, so ID 3
		// loads sprite 2.
		NormalIcon = MyGameManager.GetSD().GetCategorySprite (iCategoryID - 1);
		SelectedIcon = MyGameManager.GetSD().GetCategoryOpenSprite(iCategoryID - 1);
        IconName.text = StringTable.GetDataID(iCategoryID);
		Selected(false);
	}

    // 선택함?
	public void Selected(bool bSelected)
	{
		if (bSelected)
		{
			IconImage.sprite = SelectedIcon;
            SelectEffect.SetActive(true);
		}
		else
		{
			IconImage.sprite = NormalIcon;
            SelectEffect.SetActive(false);
		}        
	}

    // 제자리로
    public void RePos()
    {
        this.transform.localPosition = vFirstLocation;
    }    

    // 이동
    public void RePosTween()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "x", vFirstLocation.x, "y", vFirstLocation.y, "easeType", "easeOutCirc", "time", 0.5f, "delay", 0.01f));        
    }    

	// 트위치 이동
	public void MoveDestination(Vector3 vDestination, Transform pTrans)
	{       
		// Recorded in the old parent's local space before reparenting. ReSetLocation restores it
		// under whatever parent it is given, so the spot matches only when that parent is the
		// original one.
		vLastLocation = this.transform.localPosition;
        this.transform.SetParent(pTrans);
        this.transform.localPosition = vDestination;        
	}

	public void MoveDestinationToTween(Vector3 vDestination, Transform pTrans, float fMoveTime = 0.25f)
	{       
		vLastLocation = this.transform.localPosition;
        this.transform.SetParent(pTrans);
        // Only x and y are tweened, so z keeps its current local value.
        iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "x", vDestination.x, "y", vDestination.y, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f, "oncomplete", "MoveEnd", "oncompletetarget", this.gameObject));        
        bReMove = true;
	}
	public void ReSetLocation(Transform pTrans)
	{
        this.transform.SetParent(pTrans);
        this.transform.localPosition = vLastLocation;
    }

    public void ReSetLocationToTween(Transform pTrans)
    {
        this.transform.SetParent(pTrans);
        iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "x", vLastLocation.x, "y", vLastLocation.y, "easeType", "easeOutCirc", "time", 0.25f, "delay", 0.01f, "oncomplete", "MoveEnd", "oncompletetarget", this.gameObject));        
        bReMove = true;
    }

    public void MoveEnd()
    {
        bReMove = false;
    }

    public bool IsMove()
    {
        return bReMove;
    }
}
