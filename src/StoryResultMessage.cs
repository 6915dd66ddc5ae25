/*
 * Runs the stage clear popup. SetData fills the reward slots with items the player does not own
 * yet, picks the "new" or "repeat" reward panel, and decides whether a video offer appears.
 * ShowMessage then plays the opening scale effect. Closing, from the OK button or Escape, runs a
 * chain of iTween scale steps joined by oncomplete callbacks; it ends by hiding the popup and
 * calling SceneGame.DoneResultMessage. WatchedVideo rewrites the shown rewards using the video
 * multiplier.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class StoryResultMessage : MonoBehaviour {

	public Button btnOk;

	public GameObject pParentScene;

	public Transform ResultIconListScrollView;
	public GameObject IconListPrefab;
	public List<GameObject> listMakeItem = new List<GameObject>();
	
    public Text MessageText;
    public Text ResultText;
    public Text OkText;

	public GameObject NewGame;
	public Text NewGetCoin;
	public Text NewGetGem;
	public Text NewWatchMessage;

	public GameObject ReGame;
	public Text ReGetCoin;
	public Text ReWatchMessage;

	public GameObject NewGamePopUp;
	public GameObject ReGamePopUp;
    
    public UnityAdsScript mUnityAds;

	// Use this for initialization
	void Start () {		
	}
	

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Escape is ignored while the shared message popup is open or once closing has
            // started, so the close chain runs only once.
            if (!MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf && !bDoneMessageStartEvent)
            {
                DoneMessageEffect_Start(false);
            }            
		}
	}

    /// <summary>
    /// Set when closing starts; cleared when ShowMessage opens the popup again or when the close
    /// finishes.
    /// </summary>
    bool bDoneMessageStartEvent = false;
    int iCurAdsType = 0;   //0=None, 1= New, 2=Re
    int iCurPopupType = 0;
        
    public void SetData(List<int> ListStageItemID)
	{
		bool Already = true;

		_Debug.Log("ListItem Size : " + ListStageItemID.Count.ToString());
		// Every slot is emptied first, so items from an earlier result never remain.
		for(int i = 0; i < listMakeItem.Count; ++i)
		{
			ClearItem ci = listMakeItem[i].GetComponent<ClearItem>();
			if(ci != null)
			{
				ci.SetEmpty();
			}
		}

		int iSlot = 0;
		// Owned items are skipped without using a slot, and the loop stops when the slots run out.
		// With three slots and IDs A (owned), B, C, D, the slots hold B, C and D.
		for(int i = 0; i < ListStageItemID.Count; ++i)
		{
			if(iSlot >= listMakeItem.Count)
				break;

			bool bNew = !MyGameManager.GetGI().AlreadyHasItem(ListStageItemID[i]);
			ClearItem ci = listMakeItem[iSlot].GetComponent<ClearItem>();
			if(bNew)
			{				
				RecipeData RI = RecipeTable.GetDataID(ListStageItemID[i]);				
				if(ci != null)
				{
					ci.SetData(RI, bNew);
				}
				iSlot++;
                // Already stays true only if no item was new, which selects the repeat panel
                // below.
                Already = false;
			}
            
		}

        bool bImplementClickDone = false;
        // After the tutorial, the OK button is rewired to start closing. Before it, the listeners
        // are left alone and bImplementClickDone suppresses every video offer.
        if (MyGameManager.GetGI().WasDoneTutorial() == 1)
        {
            // Removing listeners first keeps repeated SetData calls from stacking several close
            // actions.
            btnOk.onClick.RemoveAllListeners();
            UnityAction actionBackMenu = () => {
                DoneMessageEffect_Start(false);
            };
            btnOk.onClick.AddListener(actionBackMenu);
        }
        else
        {
            iCurAdsType = 0;
            bImplementClickDone = true;
        }

        ResultText.text = StringTable.GetDataID(046);
        OkText.text = StringTable.GetDataID(044);
        NewWatchMessage.text = StringTable.GetDataID(088);
        ReWatchMessage.text = StringTable.GetDataID(087);

        // SI supplies the coin and gem rewards shown for the current area and stage.
        StageData SI = StageTable.GetStageData(MyGameManager.GetGI().GetCurrentAreaID(), MyGameManager.GetGI().GetCurrentStageID());

        if (Already)
        {
            MessageText.gameObject.SetActive(true);
            MessageText.text = StringTable.GetDataID(065);

			NewGame.SetActive(false);
			ReGame.SetActive(true);
			ReGetCoin.text = CommonClass.MyPriceToString(SI.GetCoin);

            ReGamePopUp.SetActive(false);

            // The ad offer appears only after the tutorial and if a video is ready right now;
            // iCurAdsType records which offer is showing.
            if (!bImplementClickDone && mUnityAds.IsReadyMovie())
            {
                ReGamePopUp.SetActive(true);
                iCurAdsType = 2;
            }
            else
            {
                iCurAdsType = 0;
            }
        }
        else
        {
            MessageText.gameObject.SetActive(false);

			ReGame.SetActive(false);
			NewGame.SetActive(true);
            NewGetCoin.text = CommonClass.MyPriceToString(SI.GetCoin);
            NewGetGem.text = SI.GetGem.ToString();

            // The new-item offer is shown first, then hidden again if the tutorial is unfinished
            // or no video is ready. iCurAdsType is left at 1 only when the offer stays visible.
            NewGamePopUp.SetActive(true);

            if (!bImplementClickDone)
            {
                if (mUnityAds.IsReadyMovie())
                {
                    iCurAdsType = 1;
                    _Debug.Log("UnityAds : IsReadyMovie() = true");
                }
                else
                {
                    iCurAdsType = 0;
                    NewGamePopUp.SetActive(false);
                }
            }
            else
            {
                NewGamePopUp.SetActive(false);
            }
      
        }
    }

    public void RequestVideo()
	{
		_Debug.Log("StoryResultMessage : RequestVideo()");

        mUnityAds.IsReadyMovie();
	}

	public void RequestInterstitial()
	{
		_Debug.Log("StoryResultMessage : RequestInterstitial()");
	}

    public bool IsInterstitialInit()
    {
        return false;
    }

    public void ShowAds()
	{
        // ShowAds and ShowInterstitial both play through mUnityAds with the same argument.
        mUnityAds.PlayUnityAdsMovie(1);        
    }

	public void ShowInterstitial()
	{
        mUnityAds.PlayUnityAdsMovie(1);
    }

	public void WatchedVideo()
	{
		StageData SI = StageTable.GetStageData(MyGameManager.GetGI().GetCurrentAreaID(), MyGameManager.GetGI().GetCurrentStageID());

        int iValue = MyGameManager.GetGC().GetWatchVideoValue();

        _Debug.Log("WatchedVideo ---------");
        _Debug.Log("Coin ( " + SI.GetCoin + ")");
        _Debug.Log("Gem ( " + SI.GetGem + ")");

		// The active panel decides what the multiplier touches. On the repeat panel the coin is
		// multiplied, so 100 coins with a value of 3 shows 300. On the new panel the gem count is
		// multiplied and the coin keeps its base figure.
		if(ReGame.activeSelf)
		{			
            ReGetCoin.text = CommonClass.MyPriceToString(SI.GetCoin * (ulong)iValue);
        }
		else
		{            
            NewGetCoin.text = CommonClass.MyPriceToString(SI.GetCoin); //원래 Coin은 배속하지 않는다.
            NewGetGem.text = (SI.GetGem * iValue).ToString();
		}
        
		// Both offers are hidden, so the video is not offered again for this result.
		ReGamePopUp.SetActive(false);
		NewGamePopUp.SetActive(false);
	}

	public void ShowMessage()
	{
		gameObject.SetActive(true);    
        // ShowEffect_Start scales from 0.1 to 1.2 in 0.2 seconds, then its callback ShowEffect_End
        // settles at 1.0. iTween finds these callbacks by name on this object, so renaming them
        // breaks the chain.
        ShowEffect_Start();            
        bDoneMessageStartEvent = false;
    }

    public void HideMessage()
    {
        gameObject.SetActive(false);
    }

    public void ShowEffect_Start()
    {
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("islocal", true, "x", 1.2f, "y", 1.2f, "z", 1.2f, "easeType", "easeOutCirc",
			"time", 0.2f, "oncomplete", "ShowEffect_End", "oncompletetarget", gameObject));

        // The clear sound plays only when the sound setting is 1.
        if (MyGameManager.GetGI().GetSound() == 1)
        {
            new OTSound("StageClear");
        }
    }

    public void ShowEffect_End()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("islocal", true, "x", 1.0f, "y", 1.0f, "z", 1.0f, "easeType", "easeOutCirc",
            "time", 0.2f, "oncomplete", "ShowEffect_Done", "oncompletetarget", gameObject));
    }
    
    public void ShowEffect_Done()
    {
    }
        
    public void DoneMessageEffect_Start(bool bForceSelect = false)
    {
		// Set before the animation, so Escape cannot start a second close while it runs.
		bDoneMessageStartEvent = true;

		SoundManager.Instance.Play_Effect_Sound("ButtonClick");

        iTween.ScaleTo(gameObject, iTween.Hash("islocal", true, "x", 1.25f, "y", 1.25f, "z", 1.25f, "easeType", "easeOutCirc",
            "time", 0.2f, "oncomplete", "DoneMessageEffect_End", "oncompletetarget", gameObject));
    }

    public void DoneMessageEffect_End()
    {
        // Shrinks to zero over 0.3 seconds before DoneMessageEffect_Done hides the popup.
        iTween.ScaleTo(gameObject, iTween.Hash("islocal", true, "x", 0.0f, "y", 0.0f, "z", 0.0f, "easeType", "easeOutCirc",
            "time", 0.3f, "oncomplete", "DoneMessageEffect_Done", "oncompletetarget", gameObject));
    }

    public void DoneMessageEffect_Done()
    {
        // Scale returns to one so the hidden object is not left at zero scale.
        transform.localScale = Vector3.one;
        gameObject.SetActive(false);

        // The result flow continues only if pParentScene carries a SceneGame; without one the
        // popup just hides.
        SceneGame SG = pParentScene.GetComponent<SceneGame>();
        if (SG != null)
        {
            SG.DoneResultMessage();
        }

        bDoneMessageStartEvent = false;
    }
}
