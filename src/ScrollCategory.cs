/*
 * Lays out category items vertically on a scrolled panel and moves the selected one out to a
 * separate target transform. AddCategory and AddHintCategory parent new items to the panel and
 * track them in listItem. ReSetData sizes the panel and spaces the items, and it calls Init to
 * rebuild the distance arrays and clear the selection. SelectCategory reparents the chosen item
 * under vSelTargetLocation and the rest under vUnSelTargetLocation; choosing the same ID again
 * returns every item to the panel. Update can snap the panel to the item nearest center, with
 * StartDrag and EndDrag marking when a drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollCategory : MonoBehaviour {
    public RectTransform panel; // It is the object that we want to have scrolled
    public RectTransform center; // It is the center object

    public ScrollRect scroll;

    // Space between the objects
    float ObjectDistance;
    float itemHeight = 180;
    float categoryHeight = 150f;
    float categoryHeightStartOffset = 100f;

    // The distance between the middle object and the "center" point
    private float[] distance;

    // Needed to be used inside the LerpToObject function in the Update function
    private float[] distReposition;

    // We need to know if the touch is being held
    private bool dragging = false;


    public List<GameObject> listItem = new List<GameObject>();

    //n 번째 HintImage가 가까워 졌는지 체크하기 위한 index
    private int minObjectNum;
    private int ObjectLength;

    private bool bReMove = true;

    public bool bScroll;


    public Vector3 vStartLocation = Vector3.zero;
    public Vector3 vSelectedLocation = Vector3.zero;
    public Vector3 vNonSelectedLocation = Vector3.zero;

    public GameObject vSelTargetLocation;
    public GameObject vUnSelTargetLocation;


    public int GetCurrentSelectedCategory()
    {
        return CurSelectedCategory;
    }

    int CurSelectedCategory = -1;
    float fMoveTime = 0.5f;

    void Awake()
    {

    }


    /// <summary>
    /// The distance arrays are sized to the current item count, so Init must run again after items
    /// are added or removed, before Update indexes them. ObjectDistance is the whole-number gap
    /// between the first and last item, or 0 with fewer than two items.
    /// </summary>
    public void Init(int iIndex = 0)
    {
        ObjectLength = listItem.Count;

        distance = new float[ObjectLength];
        distReposition = new float[ObjectLength];

        ObjectDistance = 0.0f;
        if (listItem.Count >= 2)
        {
            ObjectDistance = (int)Mathf.Abs(listItem[listItem.Count - 1].GetComponent<RectTransform>().anchoredPosition.y
                      - listItem[0].GetComponent<RectTransform>().anchoredPosition.y);
        }

        // iIndex becomes the item the panel snaps to when not dragging.
        minObjectNum = iIndex;
        CurSelectedCategory = -1;

        for (int i = 0; i < listItem.Count; ++i)
        {
            CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
            if (ci != null)
            {
                ci.Selected(false);
            }
        }
    }


    void Update()
    {
        if (bReMove == false)
        {
            // While dragging, this measures each item's world y against center and keeps the index
            // of the closest. On a tie the later item wins, because the second loop overwrites
            // earlier matches.
            if (dragging)
            {
                for (int i = 0; i < listItem.Count; i++)
                {
                    distReposition[i] = center.GetComponent<RectTransform>().position.y - listItem[i].GetComponent<RectTransform>().position.y;
                    distance[i] = Mathf.Abs(distReposition[i]);
                }

                float minDistance = Mathf.Min(distance);

                for (int a = 0; a < listItem.Count; a++)
                {
                    if (minDistance == distance[a])
                    {
                        minObjectNum = a;
                    }
                }
            }

            if (!dragging)
            {
                if (listItem.Count > 0)
                {
                    // Negating the item's anchored y moves the panel so that item sits at the
                    // panel's reference point. Items laid out by ReSetData have negative y, so the
                    // panel target is positive.
                    LerpToObject(-listItem[minObjectNum].GetComponent<RectTransform>().anchoredPosition.y);
                }
            }
        }
    }

    void LerpToObject(float position)
    {
        // Each frame covers a deltaTime*10 share of the remaining gap, about a sixth at 60 fps.
        // From 0 toward 300 the panel moves to 50, then about 92. Within 0.1 of the target it
        // snaps exactly.
        float dy = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 10f);
        Vector2 newPosition = new Vector2(panel.anchoredPosition.x, dy);

        panel.anchoredPosition = newPosition;

        if (Mathf.Abs(position - panel.anchoredPosition.y) < 0.1f)
        {
            newPosition.y = position;
            panel.anchoredPosition = newPosition;
        }
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }

    public void ReMovePostion(Vector3 vLocation)
    {
    }


    /// <summary>
    /// Besides the tracked items, this deletes the children of both target transforms and of the
    /// panel, which catches items SelectCategory had reparented away from the panel.
    /// </summary>
    public void RemoveCategory()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            DestroyObject(listItem[i]);
        }
        listItem.Clear();

        CommonClass.DeleteAllChildren(vSelTargetLocation.transform);
        CommonClass.DeleteAllChildren(vUnSelTargetLocation.transform);
        CommonClass.DeleteAllChildren(panel);
    }

    /// <summary>
    /// Puts every item back under the panel without tweening and deselects it, but leaves
    /// CurSelectedCategory as it was.
    /// </summary>
    public void ResetCategory()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
            if (ci != null)
            {
                ci.transform.SetParent(panel);
                ci.ReSetLocation(panel);
                ci.Selected(false);
            }
        }
    }


    /// <summary>
    /// When iID is already selected, this returns all items to the panel, clears the selection to
    /// -1 and returns true. Otherwise it changes nothing and returns false.
    /// </summary>
    bool ReSelectCategory(int iID, bool bDoNotUseTWeen = false)
    {
        if (CurSelectedCategory == iID)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
                if (ci != null)
                {
                    ci.transform.SetParent(panel);
                    if (bDoNotUseTWeen == true)
                    {
                        ci.ReSetLocation(panel);
                    }
                    else
                    {
                        ci.ReSetLocationToTween(panel);
                    }
                    ci.Selected(false);
                }
            }
            CurSelectedCategory = -1;

            return true;
        }

        return false;
    }


    /// <summary>
    /// Returns true when iID becomes selected, and false when it was already selected and has just
    /// been deselected; selecting 3 twice gives true, then false. Every item whose CategoryID
    /// equals iID goes to the selected target.
    /// </summary>
    public bool SelectCategory(int iID, bool bDoNotUseTWeen = false)
    {
        if (ReSelectCategory(iID, bDoNotUseTWeen) == true)
        {
           
        }
        else
        {
            CurSelectedCategory = iID;

            for (int i = 0; i < listItem.Count; i++)
            {
                CategoryItem ci = listItem[i].GetComponent<CategoryItem>();
                if (ci != null)
                {
                    Vector3 vLo = ci.transform.localPosition;
                    if (ci.CategoryID == iID)
                    {
                        vLo.x = vSelectedLocation.x;
                        vLo.y = vSelectedLocation.y;

                        vLo = Vector3.zero;

                        // Items are placed at local zero under their target, either at once or
                        // over 0.15 s when tweening.
                        if (bDoNotUseTWeen == true)
                        {
                            ci.MoveDestination(vLo, vSelTargetLocation.transform);
                        }
                        else
                        {
							ci.MoveDestinationToTween(vLo, vSelTargetLocation.transform, 0.15f);                    
                        }

                        ci.Selected(true);
                    }
                    else
                    {
                        vLo.x = vNonSelectedLocation.x;

                        vLo = Vector3.zero;

                        if (bDoNotUseTWeen == true)
                        {
                            ci.MoveDestination(vLo, vUnSelTargetLocation.transform);
                        }
                        else
                        {
							ci.MoveDestinationToTween(vLo, vUnSelTargetLocation.transform, 0.15f);                    
                        }
                        ci.Selected(false);
                    }
                }
            }

            return true;
        }
        return false;
    }

    public void AddCategory(int iIconID, GameObject newItem)
    {
        if (newItem != null)
        {
            Transform tr = newItem.transform;
            tr.SetParent(panel);

            // Each new item sits 150 units above the previous one; the third item (count 2) goes
            // to vStartLocation.y + 300. ReSetData later replaces this y.
            tr.localPosition = new Vector3(vStartLocation.x, vStartLocation.y + listItem.Count * categoryHeight, 0f);

            CategoryItem ci = newItem.GetComponent<CategoryItem>();
            if (ci != null)
            {
                ci.SetItemData(iIconID);
            }
            listItem.Add(newItem);
        }
    }

    public void AddHintCategory(int iIconID, GameObject newItem)
    {
        if (newItem != null)
        {
            Transform tr = newItem.transform;
            tr.SetParent(panel);

            tr.localPosition = new Vector3(vStartLocation.x, vStartLocation.y + listItem.Count * categoryHeight, 0f);

            CategoryItem ci = newItem.GetComponent<CategoryItem>();
            if (ci != null)
            {
                ci.SetItemData(iIconID);

                Vector3 vLo = newItem.transform.localPosition;
                vLo.x = vSelectedLocation.x;
                vLo.y = vSelectedLocation.y;

                vLo = Vector3.zero;

                // A hint item goes straight to the selected target with no tween, is marked
                // selected, and its ID becomes CurSelectedCategory.
                ci.MoveDestination(vLo, vSelTargetLocation.transform);

                ci.Selected(true);

                CurSelectedCategory = ci.CategoryID;
            }
            listItem.Add(newItem);
        }
    }


    public void StopScroll()
    {
        if (scroll != null)
        {
            scroll.enabled = false;
        }
    }

    public void StartScroll()
    {
        if (scroll != null)
        {
            scroll.enabled = true;
        }
    }


    /// <summary>
    /// Returns true as soon as any item reports IsMove, and false for an empty list.
    /// </summary>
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
        gameObject.SetActive(true);

        // Init here clears the selection and resets the snap index to 0.
        Init();

        RectTransform rt = panel.GetComponent<RectTransform>();
        if (rt != null)
        { 
            Vector2 vSize = rt.sizeDelta;
            // The panel height fits the spaced items plus a 100-unit margin at each end and 30
            // more. With 5 items that is 4*150 + 200 + 30 = 830.
            vSize.y = (listItem.Count - 1) * categoryHeight + (categoryHeightStartOffset * 2f) + 30f;
            rt.sizeDelta = vSize;

            Vector2 vStart = rt.anchoredPosition;
            vStart.y = 0f;
            rt.anchoredPosition = vStart;
        }

        for (int i = 0; i < listItem.Count; i++)
        { 
            RectTransform rtItem = listItem[i].GetComponent<RectTransform>();
            Vector2 newPosition = rtItem.anchoredPosition;
            // Item i goes to y = -(i*150 + 100), so the first sits at -100 and the second at -250,
            // matching the 100-unit top margin.
            newPosition.y = -((i) * categoryHeight + categoryHeightStartOffset);
            rtItem.anchoredPosition = newPosition;
        }

        return;
    }

}
