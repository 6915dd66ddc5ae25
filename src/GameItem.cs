/*
 * A selectable item tile: Selected shows or hides its highlight and, outside story mode, spends or
 * refunds its lab coin price, while IsSelected reads the highlight back. Tweens move the tile back
 * to its start or to a given spot. The tile is not pickable until the tween's completion callback
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItem : MonoBehaviour {
	public Image IconImage;
	public Image IconGrade;
    public GameObject IconSelected;
	public GameObject DontSelectInLab;

	public Text ItemPrice;
    public GameObject IconHint;
	
    public Text IconName;

	public int ItemID;
    public bool bLeftItem = false;
	
    Vector3 vFirstLocation = Vector3.zero;
    Vector3 vLastLocation = Vector3.zero;
    bool bReMove = false;

	bool bIsPickable = true;
	public ulong iItemPrice = 0;

	// Use this for initialization
	public void OnStart () {
		this.gameObject.SetActive(true);
	}

	// 트위치 이동
	public void MoveStart()
	{
        vFirstLocation = this.transform.position;
	}

	public void Selected(bool bSelected)
	{
	    // Each call charges or refunds iItemPrice whatever the previous state was, so select and
	    // deselect calls must alternate to keep the coin balance matched.
	    IconSelected.SetActive(bSelected);

		if (!MyGameManager.GetGC().IsStoryMode())
		{
			if (!bSelected)
			{
				MyGameManager.GetGC().LabCoinReChage (iItemPrice);
			}
			else
			{
				MyGameManager.GetGC().LabCoinUse(iItemPrice);
			}
		}
	}

	public bool IsSelected()
	{
		return IconSelected.activeSelf;
	}

    public void OnHint()
    {
        if (IconHint != null)
        {
            IconHint.SetActive(true);
        }
    }

	public void MoveEnd()
	{
        vLastLocation = this.transform.position;
        bReMove = true;

		bIsPickable = false;
		// There is no "islocal" here, so the move is in world space, matching the world position
		// recorded in MoveStart. SetStartLocation runs when the move ends and makes the tile
		// pickable again.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", vFirstLocation.x, "y", vFirstLocation.y, "easeType", "easeOutCirc", "time", 0.5f, "delay", 0.01f, "oncomplete", "SetStartLocation", "oncompletetarget", this.gameObject));        
	}

	public void SetStartLocation()
	{
		bReMove = false;
		bIsPickable = true;

        this.transform.position = vFirstLocation;
    }	

	public bool IsMove()
	{
		return bReMove;
	}

	public bool IsPickable()
	{
		return bIsPickable;
	}

	public void Pickable()
	{
		bIsPickable = true;
	}

	public void UnPickable(Vector3 vDestination, float fMoveTime)
	{
		bIsPickable = false;

		iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "x", vDestination.x, "y", vDestination.y, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f, "oncomplete", "Pickable", "oncompletetarget", this.gameObject));        
	}
}
