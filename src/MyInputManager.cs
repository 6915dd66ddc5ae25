/*
 * Turns left-mouse or single-touch input into item picking, item dragging and panel scrolling, and
 * sends pairs of items to the recipe check. Update runs the press, hold and release steps: a hold
 * that moves far enough, or lasts 1.5 seconds, lets CheckMouseOver choose a drag target. A release
 * then either drops that target through CheckMouseUp or is treated as a tap through PickItem. Taps
 * and drops both end in ProcItemButton and CheckCombineItem. These keep at most one selected left
 * item and one selected right item, and clear both when a combine succeeds.
 */
using UnityEngine;

public class MyInputManager : MonoBehaviour
{
	/// <summary>
	/// Set by MouseDown and cleared by MouseUp; MouseUpdate moves pPickingObject only while this is
	/// true.
	/// </summary>
	private bool bUIClick;
	/// <summary>
	/// Item picked by a tap, waiting for a second tap; MouseDown and MouseUp also use it as their
	/// pressed object.
	/// </summary>
	public Transform pPickingObject;
	/// <summary>
	/// Chosen by CheckMouseOver, moved on every held frame in Update, and set back to null by
	/// CheckMouseUp.
	/// </summary>
	public Transform pDragObject;
	/// <summary>
	/// Each side has at most one item with Selected(true); ProcItemButton keeps these two fields in
	/// step with that flag.
	/// </summary>
	private GameItem SelectedLItem;
	private GameItem SelectedRItem;
	
	/// <summary>
	/// vPickPoint is written only by MouseDown; vTouchPoint is the last pointer position that
	/// MouseUpdate moved from.
	/// </summary>
	private Vector3 vPickPoint = Vector3.zero;
	private Vector3 vTouchPoint = Vector3.zero;
	private Vector3 startTouch = Vector3.zero;
	/// <summary>
	/// World-space ray origin of the press; during a drag it is reset every frame, so each move is
	/// a one-frame delta.
	/// </summary>
	private Vector3 vStartTouch = Vector3.zero;
	
	private bool isDragging;
	
	/// <summary>
	/// While this is true, Update returns before reading any input, so a press already in progress
	/// is not finished.
	/// </summary>
	private bool bTouchDisable;
	public void TouchDisable()
	{
		bTouchDisable = true;
	}
	public void TouchEnable()
	{
		bTouchDisable = false;
	}
	public bool IsTouchDisable()
	{
		return bTouchDisable;
	}

	/// <summary>
	/// Clears the tap pick only when it is a right-side item. The picked transform must carry a
	/// GameItem, because GI is used without a null check.
	/// </summary>
	public void DeSelecteRPickingObject()
	{
		if(pPickingObject!=null)
		{
			GameItem GI = pPickingObject.GetComponent<GameItem>();
			if(GI.bLeftItem==false)
				pPickingObject = null;
		}
	}
	public void DeSelecteLPickingObject()
	{
		if(pPickingObject!=null)
		{
			GameItem GI = pPickingObject.GetComponent<GameItem>();
			if(GI.bLeftItem==true)
				pPickingObject = null;
		}
	}
	
	/// <summary>
	/// Runs MyGameManager.Init before this component's first Update, which calls GetGC.
	/// </summary>
	void Awake() 
	{
		MyGameManager.Init();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Hold time that builds up while not dragging; a release sets it back to zero.
	/// </summary>
	private float fTouchTime;
	bool bTouchTimeDelay;
	// Update is called once per frame
	void Update () 
	{
		// While a combine effect plays, all input is ignored, including releases, so isDragging
		// and pDragObject keep their values until the effect ends.
		if(MyGameManager.GetGC().DoingCombineEffect())
			return;
		
		if(bTouchDisable==true)
			return;
		
		{
			// The screen position goes to startTouch, and the world ray origin becomes the
			// reference point for the drag checks.
			if(Input.GetMouseButtonDown(0))
			{
				startTouch = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				vStartTouch = ray.origin;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				// A release after a drag drops the dragged object; a release without a drag counts
				// as a tap.
				if(isDragging==true)
				{
					CheckMouseUp();
				}
				else
				{
					PickItem();
				}
				isDragging = false;
				fTouchTime = 0.0f;
				bTouchTimeDelay=false;
			}
			else if(Input.GetMouseButton(0))
			{
				if(isDragging==false)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					Vector3 vMousePos = ray.origin;
					
					// Moving more than 10 units on either axis starts dragging, so a straight
					// vertical swipe scrolls a panel at once.
					if(Mathf.Abs(vStartTouch.x - vMousePos.x) > 10.0f || Mathf.Abs(vStartTouch.y - vMousePos.y) > 10.0f)
					{
						CheckMouseOver();
						isDragging = true;
					}
					
					// bTouchTimeDelay is only ever set to false here, so the timer always runs.
					// For example, at about 0.0167 s per frame, 90 frames reach 1.5 s and turn a
					// still press into a drag.
					if(bTouchTimeDelay==false)
					{
						fTouchTime+=Time.deltaTime;
						if( fTouchTime >= 1.5f)
						{
							CheckMouseOver();
							isDragging = true;
						}
					}
				}
				else
				{
					// Stays null when CheckMouseOver found nothing or returned early; the rest of
					// that hold then does nothing until release.
					if(pDragObject!=null)
					{						
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						Vector3 vMousePos = ray.origin;
						
						// Example: previous point (0,0) and current point (3,-2) give moveVector
						// (-3,2), so the object moves by (3,-2) and follows the pointer. Items
						// move in x and y; any other target moves only in y.
						Vector3 moveVector = vStartTouch - vMousePos;
						vStartTouch = vMousePos;
						
						if(pDragObject.tag == "Item")
						{
							moveVector.z = 0.0f;
							pDragObject.localPosition -= moveVector;
						}
						else
						{
							moveVector.x = 0.0f;
							moveVector.z = 0.0f;
							pDragObject.localPosition -= moveVector;
						}
					}
				}
			}
		}
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
	}
	
	void OnUserLeaveHint()
	{
		_Debug.Log ("OnUserLeaveHint() ...");
	}
	
	/// <summary>
	/// Handles a tap. With nothing picked, the first pickable Item under the pointer goes through
	/// ProcItemButton and becomes the pick. With an Item already picked, tapping it again unselects
	/// it, and tapping another item on the same side switches the pick. Tapping an item on the
	/// opposite side tries a combine; if that fails, the loop goes on to the remaining hits.
	/// </summary>
	void PickItem()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector2 vWorldPos = new Vector2(ray.origin.x, ray.origin.y);
		Collider2D[] pHits = Physics2D.OverlapPointAll(vWorldPos);
		
		if(pPickingObject == null)
		{
			for(int i=0;i<pHits.Length;i++)
			{
				// Pannel and CategoryItem colliders can overlap items, so they are skipped rather
				// than ending the search.
				if(pHits[i].tag == "Pannel")
					continue;
				if(pHits[i].tag == "CategoryItem")
					continue;
				if(pHits[i].tag == "Item")
				{
					GameItem GI = pHits[i].GetComponent<GameItem>();
					if(GI == null || GI.IsPickable() == false)
						continue;
					
					ProcItemButton(GI);
					pPickingObject = pHits[i].transform;
					if(MyGameManager.GetGI().GetSound() == 1)
						new OTSound("Unlock_Attach");
					break;
					
				}
			}
		}
		else if(pPickingObject.tag == "Item")
		{
			for(int i=0;i<pHits.Length;i++)
			{
				if(pHits[i].tag == "Pannel")
					continue;
				if(pHits[i].tag == "CategoryItem")
					continue;
				if(pHits[i].tag == "Item")
				{
					GameItem GI = pPickingObject.GetComponent<GameItem>();
					GameItem GI2 = pHits[i].GetComponent<GameItem>();
					if(GI != null)
					{
						if(GI.IsPickable() == false)
							continue;
					}
					if(GI2 != null)
					{
						if(GI2.IsPickable() == false)
							continue;
					}
					if(pHits[i].transform == pPickingObject)
					{
						ProcItemButton(GI);
						pPickingObject = null;
						break;
					}
					
					if(GI.bLeftItem == GI2.bLeftItem)
					{
						ProcItemButton(GI2);
						pPickingObject = pHits[i].transform;
						break;
					}
					else
					{
						if(CheckCombineItem(GI,GI2))
						{
							pPickingObject = null;
							break;
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Chooses the drag target from one collider under the pointer. It returns with no target for
	/// CategoryItem, Untagged, a moving panel or an item that is already moving.
	/// </summary>
	void CheckMouseOver()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector2 vWorldPos = new Vector2(ray.origin.x, ray.origin.y);
		Collider2D pHit = Physics2D.OverlapPoint(vWorldPos);
		vTouchPoint = ray.origin;
		
        
		if(pHit != null)
		{
			if(pHit.tag == "CategoryItem")
				return;
			
            if(pHit.tag == "Untagged")
                return;
            
			if(pHit.tag == "Pannel")
			{
				ScrollItem SI = pHit.transform.GetComponent<ScrollItem>();
				if(SI != null)
				{
					if(SI.IsMoving())
						return;
				}
				
				ScrollCategory SC = pHit.transform.GetComponent<ScrollCategory>();
				if(SC != null)
				{
					if(SC.IsMoving())
						return;
				}
			}
			else if(pHit.tag == "Item")
			{
				GameItem GI = pHit.transform.GetComponent<GameItem>();
				
				if(GI != null)
				{
					if(GI.IsMove())
						return;
					
					GI.MoveStart();
				}
				
				// A disabled collider is not found by Physics2D queries while the item is dragged;
				// CheckMouseUp turns it back on.
				CircleCollider2D pCollider = pHit.transform.GetComponent<CircleCollider2D>();
				if(pCollider!=null)
					pCollider.enabled=false;
			}

			// Any tag that is not filtered out above becomes the target, for example a panel that
			// is standing still.
			pDragObject = pHit.transform;
		}
	}
	
	/// <summary>
	/// Drops the dragged object. For an Item, it scans every collider under the pointer: items on
	/// the same side are skipped, and an item on the opposite side is tried with CheckCombineItem
	/// in drag mode. A panel instead gets ReMovePostion with its current position. pDragObject is
	/// cleared in every case.
	/// </summary>
	void CheckMouseUp()
	{
		if (pDragObject != null)
		{
			if (pDragObject.tag == "Item")
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				Vector2 vWorldPos = new Vector2 (ray.origin.x, ray.origin.y);
				Collider2D [] pHits = Physics2D.OverlapPointAll (vWorldPos);
				bool bCombineOK = false;
				for (int i=0; i < pHits.Length; i++)
				{
					GameItem tempItem = pHits[i].GetComponent<GameItem>();
					if(tempItem!=null)
					{
						_Debug.Log("Hits Object : " + tempItem.IconName.text);
					}
					else
					{
						_Debug.Log("Hits Object : " + pHits[i].name);
					}
					if (pHits [i] != null && pHits [i].tag == "Item") {
						GameItem GI = pDragObject.GetComponent<GameItem> ();
						GameItem GI2 = pHits [i].GetComponent<GameItem> ();
						
						if(pHits[i].transform == pDragObject)
						{
							bCombineOK = ProcItemButton(GI);
							break;
						}
						else if (GI != null && GI2 != null) 
						{
							if (GI.bLeftItem == GI2.bLeftItem)
							{
								continue;
							}
							else 
							{
								if (CheckCombineItem (GI, GI2,true) == true) {
									bCombineOK = true;
									break;
								}
							}
						}
					}
				}
				// MoveEnd runs only when no combine succeeded and no tap-selection combine
				// happened.
				if (bCombineOK == false) 
				{
					GameItem GI = pDragObject.GetComponent<GameItem>();
					if(GI!=null)
						GI.MoveEnd();
				}
				CircleCollider2D pCollider = pDragObject.transform.GetComponent<CircleCollider2D>();
				if(pCollider!=null)
					pCollider.enabled=true;
			}
			else
			{
				ScrollItem SI = pDragObject.GetComponent<ScrollItem>();
				if(SI!=null)
				{
					SI.ReMovePostion(pDragObject.transform.position);
				}
				ScrollCategory SC = pDragObject.GetComponent<ScrollCategory>();
				if(SC!=null)
				{
					SC.ReMovePostion(pDragObject.transform.position);
				}
			}
		}
		
		pDragObject = null;
	}
	
	/// <summary>
	/// Moves pPickingObject only after the pointer has moved more than 10 units from vTouchPoint,
	/// then in a single step. For example, a 12-unit move shifts it 12 units, while an 8-unit move
	/// shifts nothing.
	/// </summary>
	void MouseUpdate()
	{
		if(bUIClick == true)
		{
			if(pPickingObject!=null)
			{
				if(pPickingObject.tag == "Item")
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					Vector3 vMousePos = ray.origin;
					
					Vector3 moveVector = vTouchPoint - vMousePos;
					moveVector.z = 0.0f;
					
					if(Vector3.Distance(vTouchPoint,vMousePos) > 10.0f)
					{
						pPickingObject.localPosition -= moveVector;
						vTouchPoint = vMousePos;
					}
				}
				else
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					Vector3 vMousePos = ray.origin;
					
					Vector3 moveVector = vTouchPoint - vMousePos;
					moveVector.x = 0.0f;
					moveVector.z = 0.0f;
					
					if(Vector3.Distance(vTouchPoint,vMousePos) > 10.0f)
					{
						pPickingObject.localPosition -= moveVector;
						vTouchPoint = vMousePos;
					}
				}
			}
		}
	}
	/// <summary>
	/// Handles a press when no click is already in progress. It uses the same filters as
	/// CheckMouseOver, but without the Untagged check or disabling the collider, and it sets
	/// bUIClick.
	/// </summary>
	void MouseDown()
	{
		if(Input.GetMouseButtonDown(0) && bUIClick == false)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Vector2 vWorldPos = new Vector2(ray.origin.x, ray.origin.y);
			Collider2D pHit = Physics2D.OverlapPoint(vWorldPos);
			vTouchPoint = ray.origin;
			
			if(pHit != null)
			{
				if(pHit.tag == "CategoryItem")
					return;
				
				if(pHit.tag == "Pannel")
				{
					ScrollItem SI = pHit.transform.GetComponent<ScrollItem>();
					if(SI != null)
					{
						if(SI.IsMoving())
							return;
					}

					ScrollCategory SC = pHit.transform.GetComponent<ScrollCategory>();
					if(SC != null)
					{
						if(SC.IsMoving())
							return;
					}
				}
				else if(pHit.tag == "Item")
				{
					GameItem GI = pHit.transform.GetComponent<GameItem>();
					
					if(GI != null)
					{
						if(GI.IsMove())
							return;
						
						GI.MoveStart();
					}
				}
				
				vPickPoint = pHit.transform.position;
				vPickPoint.z = 0.0f;
				pPickingObject = pHit.transform;
				bUIClick = true;
			}
		}
	}
	
	/// <summary>
	/// The release step for MouseDown: the same drop logic as CheckMouseUp, but applied to
	/// pPickingObject and without drag mode.
	/// </summary>
	void MouseUp()
	{
		if(Input.GetMouseButtonUp(0))
		{
			bUIClick = false;
			if (pPickingObject != null) 
			{
				if (pPickingObject.tag == "Item") 
				{
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					Vector2 vWorldPos = new Vector2 (ray.origin.x, ray.origin.y);
					Collider2D [] pHits = Physics2D.OverlapPointAll (vWorldPos);
					bool bCombineOK = false;
					for (int i=0; i < pHits.Length; i++)
					{
						if (pHits [i] != null && pHits [i].tag == "Item") 
						{
							GameItem GI = pPickingObject.GetComponent<GameItem> ();
							GameItem GI2 = pHits [i].GetComponent<GameItem> ();

							if(pHits[i].transform == pPickingObject)
							{
								bCombineOK = ProcItemButton(GI);
								break;
							}
							else if (GI != null && GI2 != null) 
							{
								if (GI.bLeftItem == GI2.bLeftItem) {
									continue;
								} 
								else 
								{
									if (CheckCombineItem (GI, GI2) == true) {
										bCombineOK = true;
										break;
									}
								}
							}
						}
					}
					if (bCombineOK == false) {
						GameItem GI = pPickingObject.GetComponent<GameItem> ();
						if(GI!=null)
							GI.MoveEnd();
					}
				} 
				else
				{
					ScrollItem SI = pPickingObject.GetComponent<ScrollItem>();
					if(SI!=null)
					{
						SI.ReMovePostion(pPickingObject.transform.position);
					}
					ScrollCategory SC = pPickingObject.GetComponent<ScrollCategory>();
					if(SC!=null)
					{
						SC.ReMovePostion(pPickingObject.transform.position);
					}
				}
			}
			pPickingObject = null;
		}
	}
	/// <summary>
	/// A ResultID above zero means a recipe exists. Only a result that passes CheckGroupItem and is
	/// not already owned unselects both items, starts ShowCombineEffect and returns true. Every
	/// other case shows the denied effect with bDrag. It then saves outside story mode, so a
	/// successful combine skips that save here.
	/// </summary>
	bool CheckCombineItem(GameItem pFirstSelectItem, GameItem pLastSelectItem, bool bDrag=false)
	{
		_Debug.Log("CheckCombineItem : ( "+pFirstSelectItem.ItemID.ToString()+" ) , ( "+pLastSelectItem.ItemID.ToString()+" )");
		int ResultID = RecipeTable.CombineItem(pFirstSelectItem.ItemID, pLastSelectItem.ItemID);
		
		if(ResultID > 0)
		{
			if(MyGameManager.GetGC().CheckGroupItem(ResultID)==false)
			{
				if(MyGameManager.GetGI().GetSound()==1)
					new OTSound("Wrong");
				MyGameManager.GetGC().ShowCombineDeniedEffect(pFirstSelectItem, pLastSelectItem,bDrag);
				_Debug.Log("CheckCombineItem : ( ShowCombineDeniedEffect : checkgroupitem )");
			}
			else
			{
				if(MyGameManager.GetGC().AlreadyHasItem(ResultID)==false)
				{
					pFirstSelectItem.Selected(false);
					pLastSelectItem.Selected(false);
					
					MyGameManager.GetGC().ShowCombineEffect(pFirstSelectItem, pLastSelectItem, ResultID);
					return true;
				}
				else
				{
					// Unlike the other denied branches, this one plays its sound through
					// SoundManager without checking GetSound.
					SoundManager.Instance.Play_Effect_Sound("Wrong");

					MyGameManager.GetGC().ShowCombineDeniedEffect(pFirstSelectItem, pLastSelectItem,bDrag);	
					_Debug.Log("CheckCombineItem : ( ShowCombineDeniedEffect : AlreadyHasItem )");
				}
			}
		}
		else
		{
			if(MyGameManager.GetGI().GetSound()==1)
				new OTSound("Wrong");
			MyGameManager.GetGC().ShowCombineDeniedEffect(pFirstSelectItem, pLastSelectItem,bDrag);
			_Debug.Log("CheckCombineItem : ( ShowCombineDeniedEffect : can not combine )");
		}
		
		if(MyGameManager.GetGC().IsStoryMode()==false)
			MyGameManager.GameSave();
		
		return false;
	}
	
	
	/// <summary>
	/// Toggles selection. An unselected left item tries a combine with the selected right item if
	/// there is one. Success clears both slots and returns true; failure changes nothing and does
	/// not select the new item. With no right item selected, it replaces the previous left
	/// selection. Right items work the other way round. An item that is already selected is
	/// unselected and its slot cleared.
	/// </summary>
	bool ProcItemButton(GameItem pSelectItem)
	{
		if(pSelectItem.IsSelected() == false)
		{
			if(pSelectItem.bLeftItem)
			{
				if(SelectedRItem!=null)
				{
					if(CheckCombineItem(pSelectItem, SelectedRItem))
					{
						if(SelectedRItem!=null)
							SelectedRItem.Selected (false);

						SelectedLItem = null;
						SelectedRItem = null;
						return true;
					}
				}
				else
				{
					if(SelectedLItem!=null)
						SelectedLItem.Selected (false);
				
					SelectedLItem = pSelectItem;
					pSelectItem.Selected(true);
				}
			}
			else
			{
				if(SelectedLItem!=null)
				{
					if(CheckCombineItem(SelectedLItem, pSelectItem))
					{
						if(SelectedLItem!=null)
							SelectedLItem.Selected (false);
					
						SelectedLItem = null;
						SelectedRItem = null;
						return true;
					}
				}
				else
				{
					if(SelectedRItem!=null)
						SelectedRItem.Selected (false);
				
					SelectedRItem = pSelectItem;
					pSelectItem.Selected(true);
				}
			}
		}
		else
		{
			if(pSelectItem.bLeftItem)
				SelectedLItem = null;
			else
				SelectedRItem = null;
				
			pSelectItem.Selected(false);
		}
		return false;
	}

	/// <summary>
	/// Public entry points that go through the same selection and combine rules as taps.
	/// </summary>
	public void ItemSelect(GameItem pSelectItem)
	{
		ProcItemButton (pSelectItem);
	}
	public void CombineItem(GameItem pFirstItem, GameItem pLastItem)
	{
		CheckCombineItem(pFirstItem, pLastItem);
	}
}
