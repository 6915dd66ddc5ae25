/*
 * Keeps a vertical ring of row objects scrolling inside a panel. Each frame it clamps the panel's
 * y between zero and the row spacing times iMaxLine. When looping is on, it moves any row that
 * drifts far below or above the center marker to the other end of the ring and relabels it with
 * three numbers. AddItem must be called before Init, because Init sizes the distance arrays and
 * measures the spacing from the list. iCurStartIndex is shared by both wrap directions and decides
 * which numbers a recycled row shows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollRectSnap_VCS : MonoBehaviour {
	public  RectTransform panel;     //Reference to the panel that holds all of the buttons, for the ScrollRectSnap   
	public RectTransform center;                                            //Reference to the center of the Panel  
	public  ScrollRect scrollrect;                                    //Rect used for the buttons panel  
	public  bool bLoopScrolling;                                //If you want infinite scrolling
	/// <summary>
	/// Gap in y between the first two items, truncated to whole units; it stays zero with fewer
	/// than two items, which makes both the clamp range and the wrap offset zero.
	/// </summary>
	private float ObjectDistance;                                   //Distance between buttons inside the panel  
	/// <summary>
	/// Sized in Init to the item count and indexed by list position in Update, so Init must run
	/// again after items are added.
	/// </summary>
	public  float[] distance = null;                                     
	public  float[] distReposition = null;
	private bool dragging = false;                          //Bool to check if the drag has been released  
	private int minObjectNum = 0;                              //Reference to the center button  
	private int ObjectLength;               //How many buttons are there within the panel 

	public List<GameObject> listScrollItem = new List<GameObject>();
	private Vector3 startTouch = Vector3.zero;
	/// <summary>
	/// Line number of the first visible row, kept within 0..iMaxLine by Update.
	/// </summary>
	public int iCurStartIndex = 0;
	/// <summary>
	/// Number of spacing steps the panel may scroll; the upper clamp is ObjectDistance times this.
	/// </summary>
	public int iMaxLine = 17;

	private float fMaxLineY = 0.0f;
	private float fMinLineY = 0.0f;

	public void AddItem(GameObject pItem) {
		listScrollItem.Add (pItem);
	}

	public int GetItemCount() {
		return listScrollItem.Count;
	}

	// Use this for initialization
	void Start() {   
		Init ();
	}

	public void UsingScroll(bool bUse) {
		scrollrect.enabled = bUse;
		this.gameObject.SetActive (bUse);
	}

	/// <summary>
	/// Destroys every item object and empties the list; the arrays are left null, and Update's loop
	/// does nothing until items are added and Init resizes them.
	/// </summary>
	public void Reset() {
		this.gameObject.SetActive (true);
		scrollrect.enabled = true;
		ObjectLength = 0;
		distance = null;
		distReposition = null;

		ObjectDistance = 0.0f;
		for (int i = 0; i < listScrollItem.Count; i++) {
			Destroy (listScrollItem [i]);
		}
		listScrollItem.Clear ();
		iCurStartIndex = 0;
	}

	/// <summary>
	/// Returns the panel to zero, sizes the arrays and measures the spacing; iIndex becomes the row
	/// whose buttons SetActive toggles. For example, a spacing of 100 with iMaxLine 17 gives
	/// fMaxLineY 1700.
	/// </summary>
	public void Init(int iIndex = 0)
	{
		this.gameObject.SetActive (true);   
		panel.anchoredPosition = Vector2.zero;   
		ObjectLength = listScrollItem.Count;
		
		distance = new float[ObjectLength];  
		distReposition = new float[ObjectLength];
		
		ObjectDistance = 0.0f;
		if(listScrollItem.Count >= 2)
		{
			// The cast drops the fraction, so a measured gap of 99.6 becomes 99.
			ObjectDistance = (int)Mathf.Abs(listScrollItem[1].GetComponent<RectTransform>().anchoredPosition.y-listScrollItem[0].GetComponent<RectTransform>().anchoredPosition.y);    
		}
		
		minObjectNum = iIndex;
		fMinLineY = 0.0f;
		fMaxLineY = ObjectDistance * (iMaxLine );
		_Debug.Log (fMaxLineY.ToString ());
	}

	/// <summary>
	/// Enables or disables the ScrollRect and the Button on every child of the row at minObjectNum;
	/// an index at or past the item count skips the buttons.
	/// </summary>
	public void SetActive(bool bActive)
	{
		if(bActive)
		{  
			scrollrect.enabled = true;
			if(minObjectNum < listScrollItem.Count)
			{
				int count = listScrollItem[minObjectNum].transform.childCount;
				for(int i=0; i<count; i++)
				{
					listScrollItem[minObjectNum].transform.GetChild(i).GetComponent<Button>().enabled = true;
				}
			}
		}else
		{
			scrollrect.enabled = false;
			if(minObjectNum < listScrollItem.Count)
			{
				int count = listScrollItem[minObjectNum].transform.childCount;
				for(int i=0; i<count; i++)
				{
					listScrollItem[minObjectNum].transform.GetChild(i).GetComponent<Button>().enabled = false;
				}
			}
		}
	}


	void Update() {


		// Clamping happens before the rows are measured, so the distances below are taken with the
		// panel inside its range.
		if(panel.anchoredPosition.y <= fMinLineY)
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, fMinLineY);
		}
		
		if(panel.anchoredPosition.y >= fMaxLineY) 
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, fMaxLineY);
		}

		for (int i = 0; i < listScrollItem.Count; i++) {
			// World-space y of the center minus that of the row: positive when the row sits below
			// the center, negative when above.
			distReposition[i] = center.position.y - listScrollItem[i].GetComponent<RectTransform>().position.y;

			distance[i] = Mathf.Abs(distReposition[i]);

			if(bLoopScrolling)
			{
				// A row more than 1050 units below the center jumps up by the whole ring height
				// and takes the previous line; six rows 100 apart jump 600.
				if(distReposition[i] > 1050.0f)
				{
					iCurStartIndex--;
					if(iCurStartIndex <= 0)
					{
						iCurStartIndex = 0;
					}
					float curX = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.x;
					float curY = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.y;
					Vector2 newAnchoredPos = new Vector2(curX, curY + ObjectDistance * ObjectLength);
					listScrollItem [i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;

						LabItemLine pItemLine = listScrollItem [i].GetComponent<LabItemLine>();
						if(pItemLine != null)
						{
							int iNum = iCurStartIndex*3;

							pItemLine.listText [0].text = (iNum+1).ToString();
							pItemLine.listText [1].text = (iNum+2).ToString();
							pItemLine.listText [2].text = (iNum+3).ToString();
							if(iNum >= 0)
							{
								pItemLine.listItem[0].SetID(iNum);
								pItemLine.listItem[1].SetID(iNum+1);
								pItemLine.listItem[2].SetID(iNum+2);
							}
						}
				}
				// A row more than 340 units above the center jumps down by the ring height and
				// takes the line four past the start.
				if(distReposition[i] < -340.0f)
				{
					iCurStartIndex++;
					if(iCurStartIndex >= iMaxLine)
					{
						iCurStartIndex = iMaxLine;
					}
					float curX = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.x;
					float curY = listScrollItem[i].GetComponent<RectTransform>().anchoredPosition.y;
					Vector2 newAnchoredPos = new Vector2(curX, curY - ObjectDistance * ObjectLength);
					listScrollItem [i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;
						LabItemLine pItemLine = listScrollItem [i].GetComponent<LabItemLine>();
						if(pItemLine != null)
						{
							// A start index of 5 gives iNum 27 and the labels 28 to 30; IDs are
							// only assigned while iNum is below 60.
							int iNum = (iCurStartIndex+4) * 3;
							
							pItemLine.listText [0].text = (iNum+1).ToString();
							pItemLine.listText [1].text = (iNum+2).ToString();
							pItemLine.listText [2].text = (iNum+3).ToString();

							if(iNum < 60) //UI上应该是60，16*3
							{
								pItemLine.listItem[0].SetID(iNum);
								pItemLine.listItem[1].SetID(iNum+1);
								pItemLine.listItem[2].SetID(iNum+2);
							}
						}
				}
			}
		}
	}

	/// <summary>
	/// Moves the panel's y toward position by deltaTime times 20 of the remaining gap; at 60 frames
	/// per second that is about a third per call.
	/// </summary>
	private void LerpToObject(float position)
	{
		float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 20f);   
		Vector2 newPosition = new Vector2(panel.anchoredPosition.x, newY);
		panel.anchoredPosition = newPosition;
	}

	/// <summary>
	/// Records the pointer position where a drag began and marks dragging until EndAreaDrag clears
	/// it.
	/// </summary>
	public void StartAreaDrag()
	{
		startTouch = Input.mousePosition;
		dragging = true;
	}
	
	public void EndAreaDrag()
	{
		dragging = false;
	}
	
	/// <summary>
	/// Compares the current pointer position with startTouch, using a 10-unit threshold on each
	/// axis.
	/// </summary>
	public void AreaDrag()
	{
		if ((Mathf.Abs(startTouch.x - Input.mousePosition.x) > 10)) 
		{
			if((Mathf.Abs( startTouch.y - Input.mousePosition.y) > 10)) 
			{
			}
			
		} 
	}

}
