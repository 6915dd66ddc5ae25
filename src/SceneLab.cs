/*
 * Builds the lab screen. It shows the player's coin total with thousands separators, then makes
 * one page object for every nine lab-table entries. The pages are placed side by side in the
 * content panel, each is numbered and registered with the snap scroller, and the scroller then
 * starts at page 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLab : MonoBehaviour 
{
	public Text		LabPoint;
	public GameObject	PageItemPrefab;
	public Transform	PageItem_Content_Panel;
	public ScrollRectSnap_CS	ScrollControlPanel;
	public Scrollbar	LabItemScrollBar;		//실험 아이템 스크롤
	
	public void Init()
	{
		// Clears pages from an earlier call so that calling Init again does not stack duplicate
		// pages.
		CommonClass.DeleteAllChildren(PageItem_Content_Panel);		// Content 어레이


		ulong point = MyGameManager.GetGI().GetCoin();
		LabPoint.text = point.ToString("#,0");

		// Rounded up, so 20 items give 3 pages and the last 2 items get a page of their own.
		int iMaxPage = (LabItemTable.GetDataSize() + 8) / 9;
		for( int i=0; i<iMaxPage; i++ )
		{
			GameObject pPage = Instantiate(PageItemPrefab);
			pPage.transform.SetParent( PageItem_Content_Panel );
			// Pages sit 600 units apart along x, so page 2 starts at x = 1200.
			pPage.transform.localPosition = new Vector3(i*600, 0f, 0f);
			pPage.transform.localScale = Vector3.one;
			PageItem	pItem = pPage.GetComponent<PageItem>();
			if( pItem != null )
			{
				pItem.InitPage( i );
			}			
			if( ScrollControlPanel != null )
			{
				ScrollControlPanel.AddItem( pPage );
			}
		}

		if( ScrollControlPanel != null )
		{
			ScrollControlPanel.Init( 0 );
		}

		if( LabItemScrollBar != null )
		{
			LabItemScrollBar.numberOfSteps = 0;
			LabItemScrollBar.size = 0;
			LabItemScrollBar.value = 0;
		}
	}
}
