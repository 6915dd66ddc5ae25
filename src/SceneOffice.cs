/*
 * Runs the office screen, whose snap scroller holds five pages of three lab items each. Init shows
 * the equipped lab point total, writes it back to the game data and logs an analytics event. The
 * first call, or any tutorial call, gives every item its ID; later calls only refresh items that
 * already have a non-negative index. GetlabItem maps a flat item index to a page and a line, and
 * CreateGainCoinEffect spawns a coin that travels to CoinDestination.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneOffice : MonoBehaviour 
{
	public Text			LabPoint;
	public GameObject	CoinEffectPrefab;
	public Transform	CoinEffectParent;
	public Transform	CoinDestination;
	public ScrollRectSnap_VCS	ScrollRectSnap;
	bool		bInit = false;
	
	public void CalculateLabPoint()
	{
		ulong iPoint = MyGameManager.GetGI().GetEquipLabPoint();

		LabPoint.text = iPoint.ToString("#,0");
		MyGameManager.GetGI().SetLabPoint(iPoint);
	}
	
	public LabItem GetlabItem(int iIndex)
	{
		int maxLineInPage = 3;

		int iPage = iIndex / maxLineInPage;
		int iLine = iIndex % maxLineInPage;

		LabItemLine labItemLine = ScrollRectSnap.listScrollItem[iPage].GetComponent<LabItemLine>();

		if( labItemLine != null )
		{
			return labItemLine.listItem[iLine];
		}

		return null;
	}

	public LabItem GetTutorialLabItem()
	{
		LabItemLine labItemLine = ScrollRectSnap.listScrollItem[0].GetComponent<LabItemLine>();

		return labItemLine.listItem[0];
	}
	
	public void Init(bool bTutorial = false)
	{
		ulong point = MyGameManager.GetGI().GetEquipLabPoint();
		LabPoint.text = point.ToString("#,0");
		MyGameManager.GetGI().SetLabPoint(point);

		MyGameManager.GA_LogEvent("InventionCity_Play", "Office Scene", "Office In",1);

		// bInit is set by the first pass through the else branch, so IDs are assigned once and
		// later non-tutorial calls only refresh.
		if( bTutorial == false && bInit == true)
		{
			for( int i=0; i<5; i++ )
			{
				for( int nLine=0; nLine<3; nLine++ )
				{
					LabItemLine labItemLine = ScrollRectSnap.listScrollItem[i].GetComponent<LabItemLine>();

					if( labItemLine != null && labItemLine.listItem[nLine].GetIndex() >= 0 )
					{
						labItemLine.listItem[nLine].ReSetData();
					}
				}
			}
		}
		else
		{
			bInit = true;
			for( int i=0; i<5; i++ )
			{
				for( int nLine=0; nLine<3; nLine++ )
				{
					LabItemLine labItemLine = ScrollRectSnap.listScrollItem[i].GetComponent<LabItemLine>();

					if( labItemLine != null )
					{
						labItemLine.listItem[nLine].SetID( (i*3)+nLine );
					}
				}
			}
		}
	}

	public void ClearEffectCoin()
	{
		NGUITools.DestroyChildren(CoinDestination);
	}

	public void CreateGainCoinEffect(Transform vLocation, ulong uiCoin)
	{
		GameObject pCoin = Instantiate(CoinEffectPrefab);

		// The coin is parented without keeping its world position, then moved to the source's
		// world position.
		pCoin.transform.SetParent( CoinDestination, false );
		pCoin.transform.position = vLocation.position;

		TargetTracer tracer = pCoin.GetComponent<TargetTracer>();
		if( tracer != null )
		{
			tracer.bPlayNow = false;
			tracer.SetTarget( CoinDestination, uiCoin );
			tracer.MoveStart();
		}

	}
}
