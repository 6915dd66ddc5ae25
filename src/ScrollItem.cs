/*
 * Keeps a vertical list of item objects under ItemParent and scrolls the list's own RectTransform.
 * AddItem parents and fills each item. ReSetData lays the items out from their count and sets the
 * scroll limits. ReMovePostion, given the list's current position, starts an eased move that
 * Update plays out. Awake must run first, because it records the start position and collider size
 * that ReSetData restores each time. FindItem, AlreadyHasItem and IsMoving scan the list in order
 * and skip objects without a GameItem.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Xml.Serialization;
public class ScrollItem : MonoBehaviour {

	public Transform ItemParent;
	public float fHeightDistance;
    public bool bScroll;
    RectTransform pRT;
    BoxCollider2D pBC;
	/// <summary>
	/// Length in seconds of the eased move; ReMovePostion turns it into fTimeValue.
	/// </summary>
	float fMaxTime = 0.5f;
	public List<GameObject> listItem = new List<GameObject>();
	public float fTime;
	public Vector3 vItemLocation = Vector3.zero;
	public Vector3 vStartLocation = Vector3.zero;
    float fTimeValue;
    /// <summary>
    /// Move time handed to each item's UnPickable call in ReSetData.
    /// </summary>
    float fMoveTime = 0.5f;
    bool bReMove;
    /// <summary>
    /// The list's y when Awake ran; ReSetData measures both scroll limits from it.
    /// </summary>
    float fFirstYLocation;
    float fStartXLocation;
    float fTargetY;
    float fStartY;
    Vector2 vFirstSize;
    public float fLimitTop;
    public float fLimitBottom;

    void Awake()
    {
        // Awake reads pBC.size straight away, so the object needs both a RectTransform and a
        // BoxCollider2D.
        pRT = GetComponent<RectTransform>();
        pBC = GetComponent<BoxCollider2D>();        
        vFirstSize = pBC.size;
        vStartLocation = pRT.localPosition;
        fStartXLocation = vStartLocation.x;
        fFirstYLocation = vStartLocation.y;
        bReMove = false;

        // Lays out whatever listItem holds at this point and sets the limits to match.
        ReSetData();
    }

    void Update() {
        if(bReMove)
        {
            // fTimeValue is 1 / fMaxTime, so with fMaxTime 0.5 fTime grows by twice the frame time
            // and reaches 1 after half a second.
            fTime += Time.deltaTime * fTimeValue;
            float fTempMove = CommonClass.easeInOutQuad(fStartY, fTargetY, fTime);
            Vector3 Move = new Vector3(fStartXLocation, fTempMove, 0);
            pRT.localPosition = Move;
            // Snapping to fTargetY on the last step lands the list exactly on its target even when
            // the final frame carries fTime past 1.
            if(fTime >= 1)
            {
                bReMove = false;
                pRT.localPosition = new Vector3(fStartXLocation, fTargetY, 0);
            }
        }
    }

    public void ReMovePostion(Vector3 vLocation)
    {
        // Without scrolling, the list always eases back to its rest y. With scrolling, it moves
        // only when its y lies outside the range set by fLimitTop and fLimitBottom; otherwise it
        // stays where it is.
        if(!bScroll)
        {
            fTimeValue =  1.0f / fMaxTime;
            bReMove = true;
            fTime = 0;
            fStartY = vLocation.y;
            fTargetY = vStartLocation.y;
        }else
        {            
            // For example, fLimitTop -140 and a current y of -200 give fTopCheck -60, so the list
            // eases from -200 up to -140.
            float fTopCheck = pRT.transform.localPosition.y - this.fLimitTop;
            float fBottomCheck = pRT.transform.localPosition.y - this.fLimitBottom;
            if(fTopCheck < 0)
            {
                fTimeValue =  1.0f / fMaxTime;
                bReMove = true;
                fTime = 0;
                fStartY = vLocation.y;
                fTargetY = this.fLimitTop;
            }
            else if(fBottomCheck > 0)
            {
                fTimeValue =  1.0f / fMaxTime;
                bReMove = true;
                fTime = 0;
                fStartY = vLocation.y;
                fTargetY = this.fLimitBottom;
            }
        }
    }

    public void RemoveItem()
    {
        for(int i = 0; i < listItem.Count; ++i)
        {
            // Destroying the tracked items and then deleting every child of ItemParent also
            // removes children that never went through AddItem.
            DestroyObject(listItem[i]);
        }
        listItem.Clear();
        CommonClass.DeleteAllChildren(this.ItemParent);
    }
    
    public void AddItem(int iIconID, GameObject newItem, bool bLeft = true)
    {
        
        if(newItem != null)
        {            
            Transform tr = newItem.transform;
		    // Passing false keeps the item's local position, rotation and scale relative to
		    // ItemParent instead of preserving its world placement.
		    tr.SetParent(ItemParent, false);		    
            Vector3 pos = tr.transform.localPosition;
            // Every added item is set to local z -10; ReSetData later gives each item a target
            // with z -1.
            pos.z = -10;
            tr.transform.localPosition = pos;
		    GameItem gi = newItem.GetComponent<GameItem>();
		    if(gi != null)
		    {
			    gi.ItemID = iIconID;
			    RecipeData ri = RecipeTable.GetDataID(iIconID);
			
			    gi.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/"+ ri.Prefab);
			    gi.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(ri.Grade);
			
			    gi.IconName.text = StringTable.GetDataID(ri.NameID);
			    gi.IconSelected.SetActive(false);
			    gi.bLeftItem = bLeft;
		    }
            // Objects without a GameItem are still listed, so RemoveItem destroys them, but the
            // lookups skip them.
            listItem.Add(newItem);         
        }
    }

	public void ItemClick(int iID)
	{
	}

	public GameItem FindItem(int iID)
	{
		GameItem gi = null;
		for(int i = 0; i < listItem.Count; ++i)
		{
			gi = listItem[i].GetComponent<GameItem>();
			if(gi != null)
			{
				if(gi.ItemID == iID)
					return gi;
			}
		}
		return null;
	}
    
    public bool IsMoving() {

		for(int i = 0; i < listItem.Count; ++i)
		{
			GameItem gi = listItem[i].GetComponent<GameItem>();
			if(gi != null)
			{
				if(gi.IsMove())
					return true;
			}
		}
		return false;
	}
    
	public void ReSetData()
	{
		int iSize = listItem.Count;
        float height = iSize * fHeightDistance;

        // A list that scrolled before starts again from its first place and collider size.
        vStartLocation.y = fFirstYLocation;
        pRT.localPosition = vStartLocation;
        pBC.size = vFirstSize;
        fLimitTop = vStartLocation.y;
        fLimitBottom = vStartLocation.y;
        bScroll = false;
        
        // Up to six items need no scrolling. Eight items give iMoveCount 2 and limits of
        // fFirstYLocation minus and plus 140. The collider and rect grow to 8 × fHeightDistance
        // tall, and the list starts at fLimitTop.
        int iMoveCount = iSize - 6;
        if (iMoveCount > 0 )
        {
            bScroll = true;
            Vector2 vSize = pBC.size;
            vSize.y = height;
            pBC.size = vSize;
            pRT.sizeDelta = vSize;
            fLimitTop = fFirstYLocation - (70 * iMoveCount);
            fLimitBottom = fFirstYLocation + (70 * iMoveCount);
            pRT.transform.localPosition = new Vector3(pRT.transform.localPosition.x, fLimitTop, pRT.transform.localPosition.z);
            vStartLocation = pRT.transform.localPosition;
        }
        // Item y positions count down from 350 + 70 × iMoveCount. With eight items and
        // fHeightDistance 70 they are 490, 420, … down to 0. With three items iMoveCount is -3, so
        // the first sits at 140.
        float start = 350 + (70 * iMoveCount);
        float end = 350 + (70 * iMoveCount);        
        Vector3 vNewLoc = vItemLocation;
		for(int i = 0; i < iSize; ++i)
		{
			end = start - (i * fHeightDistance);
			vNewLoc.y = end;
			vNewLoc.z = -1;
            GameItem gi = listItem[i].GetComponent<GameItem>();			
			if(gi != null)
			{
				// Each item reaches its slot through UnPickable over fMoveTime rather than being
				// placed directly.
				gi.UnPickable(vNewLoc, fMoveTime);				
			}
		}
	}


    public bool AlreadyHasItem(int iID){	

		for(int i = 0; i < listItem.Count; ++i)
		{
			GameItem gi = listItem[i].GetComponent<GameItem>();
			if(gi != null)
			{
				if(gi.ItemID == iID)
					return true;
			}
		}

		return false;
	}

}
