using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Aligns a horizontal row of GameObjects on the item nearest the centre marker, choosing that item
/// continuously during a drag. AddItem and then Init must come before any drag, because Init
/// allocates the distance arrays that Update writes to while dragging. While dragging, Update
/// measures each item's offset from center, wraps far items when looping and records the closest
/// index. Otherwise it eases the panel toward that item. EndAreaDrag stops the drag and reports the
/// chosen index to the game controller.
/// </summary>
public class ScrollRectSnap_HCS : MonoBehaviour {

	public RectTransform panel;
	public RectTransform center;

	public ScrollRect scrollrect;

	public bool bLoopScrolling;
	private float ObjectDistance;

	private float[] distance;
	private float[] distReposition;
	/// <summary>
	/// While this is true, Update keeps tracking the closest item; once it is false, Update eases
	/// the panel toward the last pick.
	/// </summary>
	private bool dragging;
	private int minObjectNum;
	private int ObjectLength;

    public List<GameObject> listScrollItem = new List<GameObject>();

    private Vector3 startTouch = Vector3.zero;

    public void AddItem(GameObject pItem){
        listScrollItem.Add(pItem);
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
        // Init reallocates the cleared arrays; Count is 0 after Reset, so Update does no snapping
        // until items are added again.
        distance = null;
        distReposition = null;

        ObjectDistance = 0F;
        listScrollItem.Clear();
    }

    public void SetActive(bool bActive){

        if(bActive == true){
            scrollrect.enabled = true;

            // Toggles only the selected item's children, and each child must have a Button
            // component.
            if (minObjectNum < listScrollItem.Count) {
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
            // Spacing comes from the first two items and is truncated to an integer; with fewer
            // than two items it is 0, which makes the wrap shift zero.
            ObjectDistance = (int)Mathf.Abs(listScrollItem[1].GetComponent<RectTransform>().anchoredPosition.x 
                                          - listScrollItem[0].GetComponent<RectTransform>().anchoredPosition.x);
        }

        minObjectNum = iIndex;
    }

    // Update is called once per frame
    void Update () {
        if (dragging == true) 
        {
            for (int i = 0; i < listScrollItem.Count; i++) 
            {
                distReposition[i] = center.GetComponent<RectTransform>().position.x - listScrollItem[i].GetComponent<RectTransform>().position.x;
                // Subtracting the same 200 from every distance does not change which item is
                // closest; distances under 200 simply become negative.
                distance[i] = Mathf.Abs(distReposition[i]) - 200F;

                if (bLoopScrolling == true) 
                {
                    if (distReposition[i] > 1500F)
                    {
                        float curX = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.x;
                        float curY = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.y;

                        // Wraps an item more than 1500 world units left of center to the far
                        // right, moving it by the full row width, ObjectLength * ObjectDistance.
                        Vector2 newAnchoredPos = new Vector2(curX + (ObjectLength * ObjectDistance), curY);
                        listScrollItem[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
                    }
                    if (distReposition[i] < -1500F)
                    {
                        float curX = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.x;
                        float curY = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.y;

                        Vector2 newAnchoredPos = new Vector2(curX - (ObjectLength * ObjectDistance), curY);
                        listScrollItem[i].GetComponent<RectTransform>().anchoredPosition = newAnchoredPos;
                    }
                }
                
            }

            float minDistance = Mathf.Min(distance);

            // minDistance is taken from this same array, so exact equality finds it; on a tie the
            // later index wins because the loop keeps overwriting.
            for(int i=0; i<listScrollItem.Count; i++){
                if (minDistance == distance[i]) {
                    minObjectNum = i;
                }
            }
        }

        // The Count check avoids indexing an empty list between Reset and the next items.
        if (!dragging && listScrollItem.Count > 0) {
            LerpToObject(-listScrollItem[minObjectNum].GetComponent<RectTransform>().anchoredPosition.x);
        }
    }

    void LerpToObject(float position)
    {
        // A factor of deltaTime * 20 closes about a third of the gap per frame at 60 fps; frames
        // longer than 0.05 s jump straight to the target.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 20F);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
    }


    #region Drag

    public void StartAreaDrag(){

        startTouch = Input.mousePosition;
        dragging = true;
    }

    public void EndAreaDrag(){

        dragging = false;

        // No swipe length is checked here; the index is whichever item was closest on the last
        // dragging frame.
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
