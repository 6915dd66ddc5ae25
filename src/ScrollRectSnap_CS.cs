using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps a horizontal row of RectTransform items aligned on a selected item by moving the panel.
/// Items are added with AddItem, and Init then sizes the distance arrays and sets the spacing and
/// starting index; Update does nothing until Init has run. Each frame, Update measures every item's
/// offset from center and, when looping, wraps far items to the other end of the row. When no drag
/// is active, it eases the panel toward the selected item. A drag changes the selection by at most
/// one step in EndAreaDrag, which reports the new index to the game controller.
/// </summary>
public class ScrollRectSnap_CS : MonoBehaviour {

    public RectTransform panel;
    public RectTransform center;

    public ScrollRect scrollrect;

    public bool bLoopScrolling;

    private float ObjectDistance;
    public float[] distance;
    public float[] distReposition;
    public int minObjectNum;
    public int ObjectLength;
    public float minDistance;
    
    public List<RectTransform> listScrollItem = new List<RectTransform>();

    public float fChangeScrollRange = 150F;

    private Vector3 startTouch = Vector3.zero;
    /// <summary>
    /// While this is true, Update stops easing the panel, so the ScrollRect drag moves it freely.
    /// </summary>
    private bool dragging = false;


    public bool IsDragging(){
        return dragging;
    }

    public void AddItem(GameObject pItem){
        listScrollItem.Add(pItem.GetComponent<RectTransform>());
    }

    public int GetItemCount() {
        return listScrollItem.Count;
    }

    // Use this for initialization
    void Start () {
    }



    public void UsingScroll(bool bUse)
    {
        scrollrect.enabled = bUse;
        gameObject.SetActive(bUse);
    }

    public void Reset(){

        gameObject.SetActive(true);

        scrollrect.enabled = true;
        ObjectLength = 0;
        // With the arrays set to null, Update skips all work until Init runs again.
        distance = null;
        distReposition = null;

        ObjectDistance = 0F;
        listScrollItem.Clear();
    }

    public void SetActive(bool bActive){

        if(bActive == true){
            scrollrect.enabled = true;

            if (minObjectNum < listScrollItem.Count) {
                // Only the selected item's children are toggled, and each child must carry a
                // Button or the enabled assignment throws.
                int iCnt = listScrollItem[minObjectNum].transform.childCount;

                for (int i = 0; i < iCnt; i++) {
                    listScrollItem[minObjectNum].transform.GetChild(i).GetComponent<Button>().enabled = true;
                }
            }
        }else{
            scrollrect.enabled = false;

            if(minObjectNum < listScrollItem.Count){
                int iCnt = listScrollItem[minObjectNum].transform.childCount;

                for(int i=0; i<iCnt; i++){
                    listScrollItem[minObjectNum].transform.GetChild(i).GetComponent<Button>().enabled = false;
                }
            }
        }
    }


    public void Init(int iIndex = 0)
    {
        gameObject.SetActive(true);

        ObjectLength = listScrollItem.Count;
        distance = new float[ObjectLength];
        distReposition = new float[ObjectLength];

        ObjectDistance = 0F;
        if(listScrollItem.Count >= 2) {
            // Spacing comes from the first two items and is truncated to whole units: x = 0 and
            // 350.7 give 350. With fewer than two items it stays 0, and looping then moves
            // nothing.
            ObjectDistance = (int)Mathf.Abs(listScrollItem[1].anchoredPosition.x - listScrollItem[0].anchoredPosition.x);
        }

        // The index is not checked here; Update skips snapping while it is past the end of the
        // list.
        minObjectNum = iIndex;
    }

    // Update is called once per frame
    void Update () {
        if (distance == null) {
            return;
        }

        for (int i = 0; i < listScrollItem.Count; i++) {
            // Offsets use world x, so the 1500 thresholds below are in world units while the wrap
            // shift is in anchored units.
            distReposition[i] = center.position.x - listScrollItem[i].position.x;
            distance[i] = Mathf.Abs(distReposition[i]);

            if (bLoopScrolling == true) 
            {
                

                if (distReposition[i] > 1500F)
                {
                    float curX = listScrollItem[i].anchoredPosition.x;
                    float curY = listScrollItem[i].anchoredPosition.y;

                    // An item more than 1500 left of center moves right by the whole row width;
                    // for example, 6 items 400 apart shift by 2400.
                    Vector2 newAnchoredPos = new Vector2(curX + (ObjectLength * ObjectDistance), curY);
                    listScrollItem[i].anchoredPosition = newAnchoredPos;
                }
                if (distReposition[i] < -1500F)
                {
                    float curX = listScrollItem[i].anchoredPosition.x;
                    float curY = listScrollItem[i].anchoredPosition.y;

                    Vector2 newAnchoredPos = new Vector2(curX - (ObjectLength * ObjectDistance), curY);
                    listScrollItem[i].anchoredPosition = newAnchoredPos;
                }
                
            }
        }

        // Mathf.Min returns 0 for an empty array; the value is kept in a public field and does not
        // drive the selection here.
        minDistance = Mathf.Min(distance);
         
        if (dragging == false)
        {
            if(minObjectNum >= listScrollItem.Count) {
                return;
            }

            // Negating the item's anchored x gives the panel offset that brings that item to the
            // panel's origin.
            LerpToObject(-listScrollItem[minObjectNum].anchoredPosition.x);
        }
    }

    void LerpToObject(float position)
    {
        // A Lerp factor of deltaTime * 25 is about 0.42 at 60 fps; when a frame takes longer than
        // 0.04 s the factor reaches 1 and the panel jumps straight to the target.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 25F);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }

    // 수동 이동.
    public void SetLocation(int iIndex) {

        minObjectNum = iIndex;
        // Jumps without easing; iIndex must be a valid list index.
        Vector2 newPosition = new Vector2(-listScrollItem[minObjectNum].anchoredPosition.x, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }


    #region Drag


    public void StartAreaDrag(){
        MyGameManager.GetGC().AreaStartDrag();

        // Input.mousePosition is in screen pixels, so the swipe threshold below is measured in
        // pixels.
        startTouch = Input.mousePosition;
        dragging = true;
    }
    public void EndAreaDrag()
    {
        dragging = false;

        Vector3 normal;
        float navigationDistance;

        Vector3 moveVector = Input.mousePosition - startTouch;
        normal = moveVector.normalized;

        navigationDistance = Vector3.Distance(startTouch, Input.mousePosition);

        // Only swipes longer than fChangeScrollRange change the selection: from (500, 300) to
        // (700, 320) is about 201 pixels, which passes the default 150.
        if (navigationDistance > fChangeScrollRange)
        {
    		// Swiping right selects the previous item and swiping left selects the next, one step
    		// each, clamped to the ends of the list.
    		if(normal.x > 0F) {
                if (--minObjectNum <= 0) {
                    minObjectNum = 0;
                }
            }else{
                if (++minObjectNum >= ObjectLength -1) {
                    minObjectNum = ObjectLength - 1;
                }
			}
        }

        // The index is reported even when the selection did not change.
        MyGameManager.GetGC().AreaEndDrag(minObjectNum);

    }

    

    public void AreaDrag(){

        if (Mathf.Abs(startTouch.x - Input.mousePosition.x) > 10F)
        {
            if(Mathf.Abs(startTouch.y - Input.mousePosition.y) > 10F) {
            }
        }
    }

    #endregion

}
