/*
 * Keeps a draggable vertical category list within limits and moves its items between listed,
 * selected and unselected spots. Awake caches the RectTransform and BoxCollider2D, records the
 * starting position and lays out the items with ReSetData. ReSetData also decides whether the list
 * can scroll and sets fLimitTop and fLimitBottom. ReMovePostion starts an eased glide that Update
 * plays out over half a second to bring the list back inside those limits. SelectCategory moves
 * items with iTween or directly, and turns the collider off while something is selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollCategory_old : MonoBehaviour {
    public Transform ItemParent;
    public float fHeightDistance;
    public bool bScroll;
    RectTransform pRT;
    BoxCollider2D pBC;

    public float fTime;
    float fTimeValue;
    bool bReMove = false;


    public List<GameObject> listItem = new List<GameObject>();

    float fMaxTime = 0.5f;
    float fFirstYLocation;
    float fStartXLocation;
    Vector2 vFirstSize;

    public Vector3 vItemLocation = Vector3.zero;
    public Vector3 vStartLocation = Vector3.zero;
    public Vector3 vSelectedLocation = Vector3.zero;
    public Vector3 vNonSelectedLocation = Vector3.zero;
    float fTargetY;
    float fStartY;

    public float fLimitTop;
    public float fLimitBottom;

    public int GetCurrentSelectedCategory()
    {
        return CurSelectedCategory;
    }

    int CurSelectedCategory = -1;
    float fMoveTime = 0.5f;

    void Awake()
    {
        // Both components must be on this object. The collider size is read at once and kept as
        // the size ReSetData restores.
        pRT = GetComponent<RectTransform>();
        pBC = GetComponent<BoxCollider2D>();
        vFirstSize = pBC.size;

        vStartLocation = pRT.localPosition;
        fStartXLocation = vStartLocation.x;
        fFirstYLocation = vStartLocation.y;
        bReMove = false;
        ReSetData();
    }

    void Update()
    {
        if (bReMove == true)
        {
            // fTimeValue is 1 / fMaxTime = 2, so fTime goes from 0 to 1 in 0.5 s and the eased y
            // reaches fTargetY. Throughout, x stays at the recorded start x.
            fTime += Time.deltaTime * fTimeValue;
            float fY = CommonClass.easeInOutQuad(fStartY, fTargetY, fTime);
            Vector3 vLo = new Vector3(fStartXLocation, fY, 0f);

            pRT.localPosition = vLo;

            if (fTime >= 1f)
            {
                bReMove = false;
                //최종 포지션 적용
                pRT.localPosition = new Vector3(fStartXLocation, fTargetY, 0f);
            }
        }
    }

    public void ReMovePostion(Vector3 vLocation)
    {
        if (bScroll == false)
        {
            //스크롤이 안되는 상황
            fTimeValue = 1 / fMaxTime;
            bReMove = true;
            fTime = 0f;
            fStartY = vLocation.y;

            // Without scrolling, the list always glides back to its start y, whatever vLocation
            // was.
            fTargetY = vStartLocation.y;
            return;
        }
        else
        {
            //스크롤이 가능한 상황에서만 보정계산
            float fTop = gameObject.transform.localPosition.y - fLimitTop;
            float fBottom = gameObject.transform.localPosition.y - fLimitBottom;

            // fLimitTop is the lower number and fLimitBottom the higher, so the allowed y range
            // runs from fLimitTop to fLimitBottom. With limits -140 and 140, a position of 200
            // gives fTop 340 and fBottom 60, so the list glides to 140. A position inside the
            // range starts no glide.
            if (fTop < 0f)
            {
                fTimeValue = 1 / fMaxTime;
                bReMove = true;
                fTime = 0f;
                fStartY = vLocation.y;
                fTargetY = fLimitTop;
            }
            else if (fBottom > 0f)
            {
                fTimeValue = 1 / fMaxTime;
                bReMove = true;
                fTime = 0f;
                fStartY = vLocation.y;
                fTargetY = fLimitBottom;
            }
        }
    }



    public void RemoveCategory()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            DestroyObject(listItem[i]);
        }
        listItem.Clear();

        CommonClass.DeleteAllChildren(ItemParent);
    }

    public void ResetCurrentSelectedCategory()
    {
        // Does nothing while no category is selected (-1).
        if (CurSelectedCategory >= 0)
        {
            // The box collider comes back on with the selection cleared, so the list can be
            // dragged again.
            pBC.enabled = true;

            for (int i = 0; i < listItem.Count; i++)
            {
                CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
                if (ci != null && ci.CategoryID == CurSelectedCategory)
                {
                    // Positions are set directly with no tween: the selected item goes to
                    // vSelectedLocation and the others move only in x. Afterwards the list is
                    // pulled back within its limits from where it now is.
                    Vector3 vLo = listItem[i].transform.localPosition;
                    vLo.x = vSelectedLocation.x;
                    vLo.y = vSelectedLocation.y;
                    listItem[i].transform.localPosition = vLo;
                }
                else
                {
                    Vector3 vLo = listItem[i].transform.localPosition;
                    vLo.x = vNonSelectedLocation.x;
                    listItem[i].transform.localPosition = vLo;
                }
            }
            CurSelectedCategory = -1;

            ReMovePostion(gameObject.transform.localPosition);
        }
    }

    public bool SelectCategory(int iID, bool bDoNotUseTWeen = false)
    {
        // Choosing the selected ID again deselects it: every item returns to the vFirstLocation
        // that ReSetData stored, the collider is turned back on and the method returns false. A
        // new ID returns true.
        if (CurSelectedCategory == iID)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
                if (ci != null)
                {
                    if (bDoNotUseTWeen == true)
                    {
                        Vector3 vLo = listItem[i].transform.localPosition;
                        vLo.x = ci.vFirstLocation.x;
                        vLo.y = ci.vFirstLocation.y;
                        listItem[i].transform.localPosition = vLo;
                    }
                    else
                    {
                        // Tweens run in local space with easeOutCirc, over fMoveTime (0.5 s),
                        // after a 0.01 s delay.
                        iTween.MoveTo(listItem[i], iTween.Hash("islocal", true, "x", ci.vFirstLocation.x, "y", ci.vFirstLocation.y, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f));
                    }
                    ci.Selected(false);
                }
            }
            CurSelectedCategory = -1;

            pBC.enabled = true;

            return false;
        }

        _Debug.Log("SelectCategory : " + iID.ToString());
        
        CurSelectedCategory = iID;

        pBC.enabled = false;

        for (int i = 0; i < listItem.Count; i++)
        {
            CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
            if (ci != null)
            {
                if (ci.CategoryID == iID)
                {
                    if (bDoNotUseTWeen == true)
                    {
                        Vector3 vLo = listItem[i].transform.localPosition;
                        vLo.x = vSelectedLocation.x;
                        vLo.y = vSelectedLocation.y;
                        listItem[i].transform.localPosition = vLo;
                    }
                    else
                    {
                        iTween.MoveTo(listItem[i], iTween.Hash("islocal", true, "x", vSelectedLocation.x, "y", vSelectedLocation.y, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f));
                    }
                    ci.Selected(true);
                }
                else
                {
                    if (bDoNotUseTWeen == true)
                    {
                        Vector3 vLo = listItem[i].transform.localPosition;
                        vLo.x = vNonSelectedLocation.x;
                        listItem[i].transform.localPosition = vLo;
                    }
                    else
                    {
                        // Unselected items change only x and keep their listed y.
                        iTween.MoveTo(listItem[i], iTween.Hash("islocal", true, "x", vNonSelectedLocation.x, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f));
                    }
                    ci.Selected(false);
                }
            }
        }

        return true;
    }

    public void AddCategory(int iIconID, GameObject newItem)
    {
        if (newItem != null)
        {
            Transform tr = newItem.transform;
            // Passing false keeps the local transform values rather than the world position. The
            // item's final place is set by the next ReSetData.
            tr.SetParent(ItemParent, false);
            tr.localPosition = Vector3.zero;

            CategoryItem ci = newItem.GetComponent<CategoryItem>();
            if (ci != null)
            {
                ci.SetItemData(iIconID);
            }
            listItem.Add(newItem);
        }

    }


    public bool IsMoving()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
            if (ci != null)
            {
                if (ci.IsMove() == true)
                {
                    return true;
                }
            }
        }
        return false;
    }


    public void ReSetData(bool bDoNotUseTWeen = false)
    {
        int iMax = listItem.Count;
        // fHeight is the full list height. It is used as the collider and rect height only when
        // the list scrolls.
        float fHeight = fHeightDistance * (iMax);
        // A list that scrolled before starts again from its first place and collider size.
        vStartLocation.y = fFirstYLocation;
        gameObject.transform.localPosition = vStartLocation;
        pBC.size = vFirstSize;
        // Both limits start at the first y and are widened only when more than six items make the
        // list scroll.
        fLimitTop = vStartLocation.y;
        fLimitBottom = vStartLocation.y;

        bScroll = false;
        // Six items fit without scrolling. Each extra item widens both limits by 70, and the list
        // then starts at fLimitTop; 8 items give iCountDiff 2 and limits of first y -140 and +140.
        int iCountDiff = iMax - 6;
        if (iCountDiff > 0)
        {
            bScroll = true;

            Vector2 vSize = pBC.size;
            vSize.y = fHeight;

            pBC.size = vSize;
            pRT.sizeDelta = vSize;
            fLimitTop = fFirstYLocation - (70 * iCountDiff);
            fLimitBottom = fFirstYLocation + (70 * iCountDiff);
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, fLimitTop, gameObject.transform.localPosition.z);

            vStartLocation = gameObject.transform.localPosition;
        }

        // The top item's y is 350 plus 70 per extra item, and it is lower for short lists because
        // iCountDiff is then negative. For example, 8 items start at 490 and 4 items at 210. Each
        // next item is fHeightDistance lower, and all get z = -1.
        float fFirst = 350 + (70 * iCountDiff);
        float fNext = 350 + (70 * iCountDiff);

        Vector3 vLocation = vItemLocation;
        for (int i = 0; i < iMax; i++)
        {
            fNext = fFirst - (i * fHeightDistance);
            vLocation.y = fNext;
            vLocation.z = -1f;

            CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
            if (ci != null)
            {
                // vFirstLocation is where SelectCategory sends the item when a selection is
                // undone.
                ci.vFirstLocation = vLocation;
            }

            if (bDoNotUseTWeen == true)
            {
                listItem[i].transform.localPosition = vLocation;
            }
            else
            {
                iTween.MoveTo(listItem[i], iTween.Hash("islocal", true, "x", vLocation.x, "y", vLocation.y, "easeType", "easeOutCirc", "time", fMoveTime, "delay", 0.01f));
            }
        }

        return;
    }

}
