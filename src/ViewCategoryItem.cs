/*
 * Shows a paged grid of item icons, ten per page, placing each icon at the slot in
 * m_listItemLocation given by its index modulo ten. AddItem parents, fills and price-checks each
 * new item, animating only the first ten into place. Init then works out the page count and shows
 * page 0. NextPage and BeforePage move between pages behind a half-second button delay that Update
 * counts down. Outside story mode, an item priced above the available coin is greyed and its
 * collider disabled, so it cannot be picked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class ViewCategoryItem : MonoBehaviour {
	
	public List<GameObject> listItem = new List<GameObject>();
	public List<Vector3> m_listItemLocation = new List<Vector3>();

	/// <summary>
	/// Number of items laid out since the last RemoveItem; the first ten take slots 0 to 9 and get
	/// the entry animation.
	/// </summary>
	int iCurCount = 0;
	
	int iCurPage;
	int iPageCount;

	/// <summary>
	/// While set, page buttons are ignored; Update clears it once fButtonDelay has run down from
	/// 0.5 seconds.
	/// </summary>
	bool bCheckBtnDelay = false;
	float fButtonDelay = 0.5f;

	/// <summary>
	/// Scale that every shown icon grows to; hidden icons sit at scale zero.
	/// </summary>
	float fScaleValue = 0.8f;
	
	public int GetItemCount()
	{
		return listItem.Count;
	}

	public void RemoveItem()
	{
		for(int i = 0; i < listItem.Count; ++i)
		{
			DestroyObject(listItem[i]);
		}

		listItem.Clear();

		// Also removes children that were never added through AddItem. Resetting iCurCount makes
		// the next AddItem start again at slot 0.
		CommonClass.DeleteAllChildren(this.transform);
		iCurCount = 0;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(bCheckBtnDelay)
		{
			fButtonDelay -= Time.deltaTime;

			if(fButtonDelay <= 0)
			{
				bCheckBtnDelay = false;
			}
		}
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

	public void NextPage()
	{
		if(bCheckBtnDelay)
			return;
		// Clamps to the last page; with zero items it stays on page 0.
		if(++iCurPage >= iPageCount - 1)
		{
			iCurPage = System.Math.Max(iPageCount - 1, 0);
		}

		SetPage(iCurPage);
		fButtonDelay = 0.5f;
		bCheckBtnDelay = true;
	}

	public void BeforePage()
	{
		if(bCheckBtnDelay)
			return;
		
		if(--iCurPage <= 0)
		{
			iCurPage = 0;
		}
		SetPage(iCurPage);
		fButtonDelay = 0.5f;
		bCheckBtnDelay = true;
	}

	public void Init()
	{
		// The page count is rounded up: 23 items give 2 full pages plus one for the remaining 3,
		// so 3.
		iPageCount = listItem.Count / 10;
		
		if(listItem.Count % 10 != 0)
			iPageCount++;
		iCurPage = 0;
		// SetPage shows page 0, then FirstInit lays the items out again from their slot positions
		// with the staggered entry animation.
		SetPage(iCurPage);
		FirstInit();		
	}

    public void CheckPrice()
    {
        // Rechecks prices for the current page only, so page 2 covers indices 20 to 29 and the
        // loop stops at the end of the list. SetPage runs the same check for each page it shows.
        int iStartIndex = iCurPage * 10;
        for (int i = 0; i < 10; ++i)
        {
            if (iStartIndex + i >= listItem.Count)
                return;
            if (listItem[iStartIndex + i] != null)
            {
                ItemCoinCheck(listItem[iStartIndex + i]);
            }            
        }
    }

    void ItemCoinCheck(GameObject pItemObject) {

        GameItem mGameItem = pItemObject.GetComponent<GameItem>();
        if (mGameItem != null) {

            // The item is first made selectable, then blocked again only outside story mode, when
            // its iItemPrice is above GetGI().GetCoin().
            mGameItem.GetComponent<CircleCollider2D>().enabled = true;
            mGameItem.DontSelectInLab.SetActive(false);
            if (!MyGameManager.GetGC().IsStoryMode() && mGameItem.iItemPrice > MyGameManager.GetGI().GetCoin()) {
                mGameItem.DontSelectInLab.SetActive(true);
                mGameItem.GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }

	void FirstInit()
    {
		iCurCount = 0;
		for(int i = 0; i < listItem.Count; ++i)
		{
			if(listItem[i] != null)
			{
				if(iCurCount < 10)
				{
					listItem[i].SetActive(true);
					Transform tBaseTransform = listItem[i].transform;
					Vector3 vLocation = tBaseTransform.localPosition;
					vLocation.z = 0;
					tBaseTransform.localPosition = vLocation;
					GameItem gi = listItem[i].GetComponent<GameItem>();
					if(gi != null)
					{
						gi.IconSelected.SetActive(false);
					}
					tBaseTransform.localScale = Vector3.zero;

					// Entry delays are staggered by index, so item 3 starts after 0.1 + 3 × 0.025
					// = 0.175 seconds.
					float fDelay = 0.1f + i * 0.025f;
					iTween.MoveTo(listItem[i], iTween.Hash("islocal", true, "x", m_listItemLocation[i].x, "y", m_listItemLocation[i].y, "easeType", "easeOutCirc",
						"time", 0.25f, "delay", fDelay)); 

					iTween.ScaleTo(listItem[i], iTween.Hash("islocal", true, "x", fScaleValue, "y", fScaleValue, "z", fScaleValue, "easeType", "easeOutCirc",
						"time", 0.25f, "delay", fDelay));
				}
				else
				{
					Transform tBaseTransform = listItem[i].transform;
					// Items beyond the first page are parked hidden, at zero scale, on their slot,
					// so SetPage only needs to activate and scale them.
					Vector3 vLocation = m_listItemLocation[i%10];
					tBaseTransform.localPosition = vLocation;
					tBaseTransform.localScale = Vector3.zero;

					GameItem gi = listItem[i].GetComponent<GameItem>();
					if(gi != null)
					{
						gi.IconSelected.SetActive(false);
					}

					listItem[i].SetActive(false);
				}
				iCurCount++;
			}
		}
	}

	public void SetPage(int iPage)
	{
		for(int i = 0; i < listItem.Count; ++i)
		{
			// Every item is hidden and shrunk before the chosen page's ten are shown and scaled
			// back to fScaleValue.
			listItem[i].SetActive(false);
			listItem[i].transform.localScale = Vector3.zero;
		}

		iCurPage = iPage;
		int iStartIndex = iCurPage * 10;
		for(int i = 0; i < 10; ++i)
		{
			if(iStartIndex + i >= listItem.Count)
				return;
			if(listItem[iStartIndex +i] != null)
			{
				listItem[iStartIndex +i].SetActive(true);
                ItemCoinCheck(listItem[iStartIndex + i]);
                iTween.ScaleTo(listItem[iStartIndex + i], iTween.Hash("islocal", true, "x", fScaleValue, "y", fScaleValue, "z", fScaleValue, "easeType", "easeOutCirc",
                    "time", 0.25f));
            }
		}
	}

	public void AddItem(int iIconID, GameObject newItem, bool bLeft = true)
    {
		if(newItem != null)
        {
			Transform tBaseTransform = newItem.transform;
			// With no second argument, SetParent keeps the item's world position, and the z reset
			// below is applied in the new local space.
			tBaseTransform.SetParent(this.transform);
			Vector3 vLocation = tBaseTransform.localPosition;
			vLocation.z = 0;
			tBaseTransform.localPosition = vLocation;
			GameItem gi = newItem.GetComponent<GameItem>();
			if(gi != null)
			{
				gi.ItemID = iIconID;
				RecipeData RI = RecipeTable.GetDataID(iIconID);
				
				gi.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/"+ RI.Prefab);
				gi.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(RI.Grade);
				
				gi.IconName.text = StringTable.GetDataID(RI.NameID);

                gi.GetComponent<CircleCollider2D>().enabled = true;
                gi.DontSelectInLab.SetActive(false);
                // In story mode no price is set and the item stays selectable. Otherwise a price
                // above GetGC().GetLabCoin() greys the item and turns its collider off.
                if (!MyGameManager.GetGC().IsStoryMode())
                {
                    gi.iItemPrice = RI.Coin;
                    gi.ItemPrice.text = CommonClass.MyPriceToString(RI.Coin);

                    if (RI.Coin > MyGameManager.GetGC().GetLabCoin())
                    {
                        gi.DontSelectInLab.SetActive(true);
                        gi.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }
			    if(gi.IconHint != null)
			    {
				    gi.IconHint.SetActive(false);
			    }
				gi.IconSelected.SetActive(false);
				gi.bLeftItem = bLeft;
			}

			tBaseTransform.localScale = Vector3.zero;
			// Only the first ten items get slot animations; later items stay hidden until SetPage
			// or FirstInit places them.
			if(iCurCount < 10)
			{
				newItem.SetActive(true);

				float fDelay = 0.1f + iCurCount * 0.025f;
				iTween.MoveTo(newItem, iTween.Hash("islocal", true, "x", m_listItemLocation[iCurCount].x, "y", m_listItemLocation[iCurCount].y, "easeType", "easeOutCirc",
					"time", 0.25f, "delay", fDelay));

				iTween.ScaleTo(newItem, iTween.Hash("islocal", true, "x", fScaleValue, "y", fScaleValue, "z", fScaleValue, "easeType", "easeOutCirc",
					"time", 0.25f, "delay", fDelay));
			}
			else
			{
				newItem.SetActive(false);
			}
			listItem.Add(newItem);
			// iCurCount grows only for non-null items and so points at the next free slot.
			iCurCount++;
		}
	}
}
