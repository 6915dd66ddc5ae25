using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page of lab slots; slot IDs run on across pages, page index times iItemCount.
/// </summary>
public class PageItem : MonoBehaviour {
	public int iPageIndex = 0;
	public int iItemCount = 12;
	public List<LabItem> listLabItem = new List<LabItem>();
	// Use this for initialization
	void Start () {	
	}
    // Update is called once per frame
    void Update () {		
	}
	public void InitPage(int iPage)
	{
		iPageIndex = iPage;
        Transform trItemList = this.transform.FindChild("Item");
        for (int i = 0; i < iItemCount; i++)
        {
            // Children must be named LabItem_001, LabItem_002 and so on; a missing name leaves
            // trItem null and GetComponent throws.
            string strTemp = "LabItem_" + (i + 1).ToString("000");
            Transform trItem = trItemList.FindChild(strTemp);
            LabItem pLabItem = trItem.GetComponent<LabItem>();
            if (pLabItem != null)
            {
                listLabItem.Add(pLabItem);
                // For example page 2 with 12 slots gives IDs 24 to 35.
                pLabItem.SetID(iPageIndex * iItemCount + i);
            }
        }
    }

	public ulong GetLabPoint()
	{
		ulong uiPoint = 0;

		for (int i = 0; i < listLabItem.Count; i++)
		{
			// Locked and empty slots, with an ID of 0 or below, add no lab points.
			if (listLabItem[i].GetItemID() > 0)
			{
				uiPoint += listLabItem[i].GetLapPoint();
			}
		}

		return uiPoint;
	}
}
