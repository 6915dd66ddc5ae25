/*
 * Scrolls a fixed pool of row objects over a longer list of RecipeData. Init turns scrolling off
 * when there are five or fewer recipes, and otherwise sets the scroll range to the recipe count
 * minus five steps. Update clamps the panel and, when looping is on, moves rows that pass
 * fLimitScrollBottom or fLimitScrollTop to the other end of the ring. It then hands each moved row
 * a recipe through BookItem.SetItemIcon. Rows and recipes must be registered with AddItem and
 * AddRecipeItem before Init runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollRectSnap_VCSB : MonoBehaviour {
	public  RectTransform panel;     //Reference to the panel that holds all of the buttons, for the ScrollRectSnap   
	public  RectTransform center;                                            //Reference to the center of the Panel  
	public  ScrollRect scrollrect;                                    //Rect used for the buttons panel  
	public  bool bLoopScrolling;                                //If you want infinite scrolling
	private float ObjectDistance;                                   //Distance between buttons inside the panel  
	public  float[] distance = null;                                     
	public  float[] distReposition = null;
	private bool dragging = false;                          //Bool to check if the drag has been released  
	private int minObjectNum = 0;                              //Reference to the center button  
	private int ObjectLength;               //How many buttons are there within the panel 

	public List<GameObject> listScrollItem = new List<GameObject>();
	/// <summary>
	/// Data the rows are filled from; its count sets iMaxLine in Init.
	/// </summary>
	public List<RecipeData> listRecipeItem = new List<RecipeData>();
	private Vector3 startTouch = Vector3.zero;
	public int iCurStartIndex = 0;
	public int iMaxLine = 17;

	private float fMaxLineY = 0.0f;
	private float fMinLineY = 0.0f;

	/// <summary>
	/// Passed along to every SetItemIcon call made while recycling.
	/// </summary>
	public bool bIsSelectedMode = false;

	/// <summary>
	/// Thresholds on distReposition, the center's y minus the row's y: a row more than 150 below
	/// the center, or more than 980 above it, is recycled.
	/// </summary>
	public float fLimitScrollBottom = 150.0f;
	public float fLimitScrollTop = -980.0f;
	/// <summary>
	/// When false, Update returns at once, so neither clamping nor recycling happens.
	/// </summary>
	public bool bScrollAble = true;

	public void AddItem(GameObject pItem) {
		listScrollItem.Add (pItem);
	}

	public void AddRecipeItem(RecipeData pData) {
		listRecipeItem.Add (pData);
	}

	/// <summary>
	/// Returns null when iIndex equals or exceeds the recipe count.
	/// </summary>
	public RecipeData GetRecipeItem(int iIndex) {
		if (iIndex >= listRecipeItem.Count) {
			return null;
		}
		return listRecipeItem [iIndex];
	}

	public int GetRecipeItemCount() {
		return listRecipeItem.Count;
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
	/// Empties both lists without destroying the row objects and leaves the arrays null until Init
	/// runs again.
	/// </summary>
	public void Reset() 
	{
		this.gameObject.SetActive(true);
		scrollrect.enabled = true;
		ObjectLength = 0;
		distance = null;
		distReposition = null;
		
		ObjectDistance = 0.0f;
		listScrollItem.Clear ();
		listRecipeItem.Clear ();
		iCurStartIndex = 0;
	}

	public void Init(int iIndex = 0)
	{
		this.gameObject.SetActive (true);   
		panel.anchoredPosition = Vector2.zero;   

		//如果书目小于6 强制停止翻页功能
		bScrollAble = true;
		// With five or fewer recipes every entry fits, so the ScrollRect is disabled; five recipes
		// would give iMaxLine 0 and a zero range.
		if (listRecipeItem.Count <= 5) {
			scrollrect.enabled = false;
			bScrollAble = false;
		} else {
			scrollrect.enabled = true;
			bScrollAble = true;
		}
		ObjectLength = listScrollItem.Count;
		
		distance = null;
		distance = new float[ObjectLength];
		distReposition = null;
		distReposition = new float[ObjectLength];
		
		ObjectDistance = 0.0f;
		if(listScrollItem.Count >= 2)
		{
			ObjectDistance = (int)Mathf.Abs(listScrollItem[1].GetComponent<RectTransform>().anchoredPosition.y-listScrollItem[0].GetComponent<RectTransform>().anchoredPosition.y);    
		}
		// Twelve recipes give 7 steps and fMaxLineY of 7 times the spacing; with fewer than five
		// this goes negative, but Update then returns early because bScrollAble is false.
		iMaxLine = listRecipeItem.Count-5;

		minObjectNum = iIndex;
		fMinLineY = 0.0f;
		fMaxLineY = ObjectDistance * (iMaxLine);
	}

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

	
	void Update() 
	{
		//是否可以滑动
		if (!bScrollAble) {
			return;
		}

		if(panel.anchoredPosition.y <= fMinLineY)
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, fMinLineY);
		}
		
		if(panel.anchoredPosition.y >= fMaxLineY) 
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, fMaxLineY);
		}
		
		for (int i = 0; i < listScrollItem.Count; i++) {
			distReposition[i] = center.position.y - listScrollItem[i].GetComponent<RectTransform>().position.y;
			
			distance[i] = Mathf.Abs(distReposition[i]);
			
			if(bLoopScrolling)
			{
				// The row jumps up by the ring height and shows the recipe at the start index
				// after it steps back.
				if(distReposition[i] > fLimitScrollBottom)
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
						
					BookItem pBook = listScrollItem[i].GetComponent<BookItem>();
					if(pBook != null)
					{
						pBook.SetItemIcon(listRecipeItem[iCurStartIndex], bIsSelectedMode);
					}
				}
				// The row jumps down by the ring height after the start index steps forward,
				// capped at iMaxLine.
				if(distReposition[i] < fLimitScrollTop)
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

					BookItem pBook = listScrollItem[i].GetComponent<BookItem>();
					if(pBook != null)
					{
						// The row moved to the bottom shows the recipe five past the start index.
						// For example, start index 3 shows recipe 8; at the cap there is none past the last.
						int iNum = iCurStartIndex+5;
						if(iNum < listRecipeItem.Count)
							pBook.SetItemIcon(listRecipeItem[iNum], bIsSelectedMode);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Eases the panel's y toward position by deltaTime times 20 of the remaining gap on each call.
	/// </summary>
	private void LerpToObject(float position)
	{
		float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 20f);   
		Vector2 newPosition = new Vector2(panel.anchoredPosition.x, newY);
		panel.anchoredPosition = newPosition;
	}
	
	/// <summary>
	/// Records where a drag began; EndAreaDrag clears the dragging flag.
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
	
	public void AreaDrag()
	{
	}
	
}
