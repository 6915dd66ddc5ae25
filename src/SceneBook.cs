/*
 * Builds a recipe book screen. It collects the player's makeable recipes, creates one category tab
 * for each distinct category, and lists the recipes of the selected tab. Init clears the lists and
 * the UI children, filters recipes through the recipe and stage-group tables, and then selects the
 * first category it found. SelectCategory hands the matching recipes to the snap scroll rect and
 * creates up to six visible item objects. The tabs are paged by hand: UpScroll and DownScroll move
 * a page index, and ResetScrollPosition repositions every tab from that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneBook : MonoBehaviour
{
	public GameObject Book_Item;
	public GameObject Book_Category;
	public Transform ItemContentParent;
	public Transform CategoryContentParent;
	public GameObject Book_Back;
	
	/// <summary>
	/// Recipes that passed the filters in Init, in the order the game manager returned them;
	/// SelectCategory reads this list to fill the item list.
	/// </summary>
	protected List<RecipeData> MakeItemList = new List<RecipeData>();
	/// <summary>
	/// One entry per tab, in creation order, which is also the order in which ResetScrollPosition
	/// stacks them.
	/// </summary>
	protected List<RectTransform> CategoryTransformList = new List<RectTransform>();
	protected List<int> CategoryList = new List<int>();
	private int CurrentSelectedCategory = 0;

	/// <summary>
	/// Current tab page, kept between 0 and iMaxScrollValue by the scroll buttons.
	/// </summary>
	private int iCurScrollValue = 0;
	private int iMaxScrollValue = 4;
	private int iPageSize = 4;
	/// <summary>
	/// The first tab sits at y -70 and each following tab sits 180 lower.
	/// </summary>
	private float fStartOffsetY = -70f;
	private float fHeight = 180f;

	private bool _bIsSelectedMode = false;

	private CategoryItem pSelectCategory = null;

	public ScrollRectSnap_VCSB pScrollRect = null;
	public void Init( bool bIsSelectedMode )
	{
		_bIsSelectedMode = bIsSelectedMode;
		CurrentSelectedCategory = 0;
		gameObject.SetActive(true);
		if (_bIsSelectedMode) {
			Book_Back.SetActive(true);
		}
		else
		{
			Book_Back.SetActive(false);
		}

		MakeItemList.Clear();
		CategoryTransformList.Clear();

		CommonClass.DeleteAllChildren(CategoryContentParent);
		CommonClass.DeleteAllChildren(ItemContentParent);

		int iCurSelectCategoryID = CurrentSelectedCategory;
		List<int> ItemTempList = new List<int>();
		MyGameManager.GetGI().GetMakeItemList(ref ItemTempList);
		for ( int i = 0; i < ItemTempList.Count; i++ )
		{
			RecipeData pData = RecipeTable.GetDataID(ItemTempList[i]);
			if (pData == null)
				continue;
			if (StageGroupTable.GetItemType(pData.ID) < 1)
				continue;

			// A category gets a tab only when its first recipe appears, and the first accepted
			// recipe decides which category is selected at the end.
			if (MakeItemList.Count <= 0)
			{
				AddCategory(pData);
				iCurSelectCategoryID = pData.Category;
			}
			else
			{
				bool bIsSameCategory = false;
				// Scanning the recipes already kept is enough to detect a seen category, because
				// each kept recipe's category already has a tab.
				for (int j = 0; j < MakeItemList.Count; j++)
				{
					if (MakeItemList[j].Category == pData.Category)
					{
						bIsSameCategory = true;
						break;
					}
				}
				if (bIsSameCategory == false)
				{
					AddCategory(pData);
				}
			}

			MakeItemList.Add(pData);
		}
		if (CategoryContentParent.childCount > 0)
		{
			CategoryItem pCategoryItem = CategoryContentParent.GetChild(0).GetComponent<CategoryItem>();
			bool _bForce = false;
			//튜토리얼중이면, 힌트 아이템을 강제로 선택해서 보여준다.
			if (MyGameManager.GetGC().DoingTutorial() == true)
			{
				_bForce = true;
			}
			// The first child is the tab created for iCurSelectCategoryID, so the ID and the
			// component refer to the same tab.
			SelectCategory(iCurSelectCategoryID, pCategoryItem, _bForce);
		}

		ResetScrollPosition();

		MyGameManager.GA_LogEvent("InventionCity_Play","Book Scene","Book In", 1);
	}
	public bool IsSelectMode()
	{
		return _bIsSelectedMode;
	}
	private void ResetScrollPosition()
	{
		Vector3 localPos = Vector3.zero;
		// Integer division gives the last page index. For example, 9 tabs with page size 4 gives
		// max 2, and 8 tabs give 1.
		iMaxScrollValue = (CategoryTransformList.Count - 1) / iPageSize;
		for ( int i = 0; i < CategoryTransformList.Count; i++ )
		{
			localPos = CategoryTransformList[i].anchoredPosition;
			// Each page step shifts the tabs up by one whole page, which moves that page's first
			// tab to the start offset. For example, on page 1, tab 4 gets -70 - 720 + 720 = -70,
			// the spot tab 0 has on page 0.
			localPos.y = fStartOffsetY - (fHeight * i) + (iCurScrollValue * (iPageSize * fHeight));
			CategoryTransformList[i].anchoredPosition = localPos;
		}
	}

	public void RemoveObejct()
	{
		CommonClass.DeleteAllChildren(CategoryContentParent);
		CommonClass.DeleteAllChildren(ItemContentParent);
		MakeItemList.Clear();
	}

	public void SelectCategory(int iCategoryID, CategoryItem pCategoryItem, bool bForce = false)
	{
		//튜토리얼중일땐 무시
		if (bForce == false && (MyGameManager.GetIM().IsTouchDisable() == true))
		{
			return;
		}

		// Choosing the tab that is already shown returns early, so the item list is not rebuilt.
		if (CurrentSelectedCategory == iCategoryID)
		{
			return;
		}

		if (pSelectCategory != null)
			pSelectCategory.Selected(false);

		pSelectCategory = pCategoryItem;
		if (pSelectCategory != null)
			pSelectCategory.Selected(true);
		if (pScrollRect != null)
			pScrollRect.Reset();

		// The old item objects are destroyed before the new category's recipes are queued on the
		// scroll rect.
		CommonClass.DeleteAllChildren(ItemContentParent);
		CurrentSelectedCategory = iCategoryID;
		for (int i = 0; i < MakeItemList.Count; i++)
		{
			if (MakeItemList[i].Category == iCategoryID)
			{
				if (pScrollRect != null)
					pScrollRect.AddRecipeItem(MakeItemList[i]);
			}
		}
		
		if (pScrollRect != null)
		{
			pScrollRect.bIsSelectedMode = _bIsSelectedMode;
			pScrollRect.iCurStartIndex = 0;

			int i_max = pScrollRect.GetRecipeItemCount();
			// The scroll rect receives every matching recipe, but only six item objects are
			// created, spaced 166 units apart.
			if (i_max > 6)
				i_max = 6;

			_Debug.Log ("AddBookItem : " + i_max);

			for (int i = 0; i < i_max; i++)
			{
				AddBookItem(pScrollRect.GetRecipeItem(i), i * 166.0f);
			}
			pScrollRect.Init(0);
		}
	}

	public void AddCategory(RecipeData pData)
	{
		if (Book_Category != null)
		{
			GameObject pObj = GameObject.Instantiate(Book_Category);
			if (pObj != null)
			{
				// Passing false keeps the prefab's local layout instead of its world position.
				pObj.transform.SetParent(CategoryContentParent, false);
				CategoryItem pCategory = pObj.GetComponent<CategoryItem>();
				if (pCategory != null)
				{
					pCategory.CategoryButton.onClick.RemoveAllListeners();
					// The lambda captures this tab's recipe and component, so each button selects
					// its own category.
					UnityEngine.Events.UnityAction pAction = () => { SelectCategory(pData.Category, pCategory); } ;
					pCategory.CategoryButton.onClick.AddListener(pAction);
					pCategory.SetItemData(pData.Category);
				}
				CategoryTransformList.Add(pObj.GetComponent<RectTransform>());
			}
		}
	}

	private void AddBookItem (RecipeData pData, float fStartPosY)
	{
		if (Book_Item != null)
		{
			GameObject pObj = GameObject.Instantiate(Book_Item);
			if (pObj != null)
			{
				pObj.transform.SetParent(ItemContentParent);
				pObj.transform.localScale = Vector3.one;
				// Items start at y 247 and go down by the offset. For example, the third item
				// (offset 332) lands at y -85.
				pObj.transform.localPosition = new Vector3(-247.0f, 247.0f - fStartPosY, 0);
				BookItem pBook = pObj.GetComponent<BookItem>();
				if (pBook != null)
				{
					pBook.SetItemIcon(pData, _bIsSelectedMode);
				}
				if (pScrollRect != null)
				{
					pScrollRect.AddItem(pObj);
				}
			}
		}
	}

	public void UpScroll()
	{
		//튜토리얼중일땐 무시
		if (MyGameManager.GetIM().IsTouchDisable() == true)
		{
			return;
		}

		iCurScrollValue--;
		SoundManager.Instance.Play_Effect_Sound("NextPage");
		// The clamp comes after the sound, so pressing at the first page still plays the sound
		// while the tabs stay in place.
		if (iCurScrollValue <= 0)
		{
			iCurScrollValue = 0;
		}
		ResetScrollPosition();
	}

	public void DownScroll()
	{
		//튜토리얼중일땐 무시
		if (MyGameManager.GetIM().IsTouchDisable() == true)
		{
			return;
		}

		iCurScrollValue++;
		SoundManager.Instance.Play_Effect_Sound("NextPage");
		// Clamped to the last page that ResetScrollPosition computed.
		if (iCurScrollValue >= iMaxScrollValue)
		{
			iCurScrollValue = iMaxScrollValue;
		}
		ResetScrollPosition();
	}
}
