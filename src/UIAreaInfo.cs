/*
 * Rebuilds a horizontal row of area markers. InitArea first clears the old markers. It then
 * creates one cleared or uncleared marker for each row of the area table, spaced evenly from
 * fStartX to fEndX. Finally it moves the current-area pointer to the slot that matches the current
 * area ID.
 */
using UnityEngine;

public class UIAreaInfo : MonoBehaviour {


	public GameObject CurAreaPoint;
	public GameObject AreaParent;
	public GameObject spNotClear;
	public GameObject spClear;

	float 	fbetweenWidth;
	int 	iAreaCount;

	public 	float fStartX = -335f;
	public 	float fEndX = 260f;
	public 	float fStartY = 600f;
	
	void Start () 
	{
	}



	// Update is called once per frame
	void Update () {
	}

	public void InitArea()
	{
		CommonClass.DeleteAllChildren(AreaParent.transform);

		iAreaCount = AreaTable.GetTableCount();

		// The span is split into count minus one gaps, so the first marker sits at fStartX and the
		// last at fEndX. With the defaults and 8 areas, each gap is 595 / 7 = 85.
		fbetweenWidth = (fEndX - fStartX) / (iAreaCount-1);

		int iCurAreaID = MyGameManager.GetGI().GetCurrentAreaID();
		int iCurStageID= MyGameManager.GetGI().GetCurrentStageID();


		for (int i = 0; i < iAreaCount; ++i)
		{
			GameObject pArea = null;
			// Each marker shows its own area's clear state.
			if (MyGameManager.GetGI().GetGameData.StageUnLock[i].StageClearInfo >= (int)Constants.Stage.Clear)
			{
				pArea = GameObject.Instantiate(spClear);
			}
			else
			{
				pArea = GameObject.Instantiate(spNotClear);
			}
			pArea.transform.SetParent(AreaParent.transform, false);
			
			Vector3	vPos = Vector3.zero;
			vPos.x = fStartX + i * fbetweenWidth;
			vPos.y = fStartY;
			
			pArea.transform.localPosition = vPos;
		}

		// cur area select
		float fCurSelectPos = fStartX + (iCurAreaID * fbetweenWidth);
		Vector3 vSelectPos = CurAreaPoint.transform.localPosition;
		vSelectPos.x = fCurSelectPos;
		// The pointer sits 5 units above the row of markers.
		vSelectPos.y = fStartY+5;
		CurAreaPoint.transform.localPosition = vSelectPos;
	}
}
