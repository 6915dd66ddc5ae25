/*
 * Shows one laboratory slot in one of three states read from saved data: locked with an unlock
 * price, empty and waiting for a recipe, or running a timed production. While running, Update
 * counts the remaining seconds down and refreshes the text once a second. At zero the slot
 * switches to the collectable state, and collecting restarts the timer, spawns coin effects and
 * writes the new start time back. Button handlers are rebound each time a state is entered.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LabItem : MonoBehaviour {
	public int iItemIndex;//실험실 아이템 인덱스

	public Image IconImage;
    public Image IconGrade;
    public Image GainProgress;
	public Text TimeText;
	public Text Lap_Point;
	public Text GainPrice;
    public Text RegistText;
    public Text TitleText;
    public Text ItemRegText;

    public GameObject LabTime;
    public GameObject LapPointInfo;

	public GameObject GainObject;
    public GameObject GainObject_effect;

	public GameObject HasBack;
	public GameObject Has;
	public GameObject NotHas;
    public GameObject Lock;
    public Text UnLockPrice;
    public Button GainBtn;
    public Button ChangeItemBtn;
    public Button RegItemBtn;
    public Button UnLockBtn;

	/// <summary>
	/// True only while a production is counting down; Update does nothing otherwise.
	/// </summary>
	bool bCheckGain = false;
	ulong iGainPrice = 0;
    ulong iUnLockPrice = 0;
	/// <summary>
	/// -1 marks a locked slot, 0 an empty one, and a positive value a recipe ID.
	/// </summary>
	int ItemID = -1;	
	ulong iLapPoint = 0;
	float fTime;
	
	long lGainTime = 0;
	long lStartGainTime = 0;
	float fRemainTime = 0;

	public int GetIndex()
	{
		return iItemIndex;
	}

	public void SetIndex(int iIndex)
	{
		iItemIndex = iIndex;
	}

	public int GetItemID()
	{
		return ItemID;
	}

	public ulong GetLapPoint()
	{
		return iLapPoint;
	}

	// Use this for initialization
	void Awake () {	
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!bCheckGain)
			return;

		fRemainTime -= Time.deltaTime;

        if (GainProgress != null)
        {
            // Example: a 600 second recipe with 450 seconds left fills the bar to 0.75.
            GainProgress.fillAmount = fRemainTime / lGainTime;
        }
		
		fTime -= Time.deltaTime;

		if (fTime <= 0)
		{
			// The text refresh and completion check run only on this one-second tick, so the
			// switch to collectable can trail the real end by up to a second.
			fTime = 1f;

			TimeText.text = CommonClass.ToTimeString(fRemainTime);
			
			if (fRemainTime <= 0)
			{
				fRemainTime = 0;
				OnGain(true);
            }
		}        
	}

	public void SetID(int iID)
	{
		iItemIndex = iID;
		ReSetData();
	}

	public void ReSetData()
	{
		// 데이터 등록 안된곳
		SaveLaboratoryInfo pInfo = MyGameManager.GetGI().GetLabItemData(iItemIndex);

		if (pInfo != null)
		{
			ItemID = pInfo.ItemID;
		}

        iLapPoint = 0;

		if (ItemID < 0)
		{
            SetLockState(iItemIndex);
        }
		else if (ItemID == 0)//실험실 등록을 위해 비어있을때
		{
			// 실험실 등록하라는거 출력해주자
			SetRegItemState();
		}
		else
		{
			// 시작했으면 시간출력및 연구진행
            SetGainState(pInfo);
		}

        RegistText.text = StringTable.GetDataID(31);
    }

	void OnGain(bool bOn)
	{
		if (bOn)
		{
			GainObject.SetActive(true);
            GainObject_effect.SetActive(true);
            ChangeItemBtn.gameObject.SetActive(false);

			// Stopping the countdown here keeps Update from calling OnGain again every second.
			bCheckGain = false;
			TimeText.text = StringTable.GetDataID(60);
		}
		else
		{
			GainObject.SetActive(false);
            GainObject_effect.SetActive(false);
            ChangeItemBtn.gameObject.SetActive(true);

			bCheckGain = true;

			LabTime.SetActive(true);
		}
	}

    public void SetLockState(int iIndex)
    {
        Has.SetActive(false);
        Lock.SetActive(true);
        NotHas.SetActive(false);

        // 열개할 돈 표시
        LabItemData pData = LabItemTable.GetDataID(iItemIndex);
        if (pData != null)
        {
            iUnLockPrice = pData.UnLockPrice;
        }

        // The "##,#" format has no zero placeholder, so a price of 0 shows as an empty string.
        UnLockPrice.text = iUnLockPrice.ToString("##,#");
        TitleText.text = StringTable.GetDataID(80);

        if (UnLockBtn != null)
        {
            // Clearing first keeps repeated state changes from stacking several handlers on one
            // button.
            UnLockBtn.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction pCall = () =>
            {
                OpenLabItem();
            };
            UnLockBtn.onClick.AddListener(pCall);
        }
    }

    public void SetRegItemState()
    {
        Has.SetActive(false);
        Lock.SetActive(false);
        NotHas.SetActive(true);

        ItemRegText.text = StringTable.GetDataID(49);

        if (RegItemBtn != null)
        {
            RegItemBtn.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction pCall = () =>
            {
                SelectLabItem();
            };
            RegItemBtn.onClick.AddListener(pCall);
        }
    }

    public void SetGainState(SaveLaboratoryInfo pInfo)
    {
        Has.SetActive(true);
        Lock.SetActive(false);
        NotHas.SetActive(false);

        if (GainBtn != null)
        {
            GainBtn.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction pCall = () =>
            {
                GainLabItem(false);
            };
            GainBtn.onClick.AddListener(pCall);
        }

        if (ChangeItemBtn != null)
        {
            ChangeItemBtn.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction pCall = () =>
            {
                ChangeSlotData();
            };
            ChangeItemBtn.onClick.AddListener(pCall);
        }

        lGainTime = 0;
		fRemainTime = 0;
		iLapPoint = 0;
		iGainPrice = 0;
	
		lStartGainTime = pInfo.BinaryStartTime;

		RecipeData pFindData = RecipeTable.GetDataID(ItemID);
		if (pFindData != null)
		{
			iGainPrice = pFindData.Coin;
			lGainTime = (long)pFindData.Time;
			iLapPoint = pFindData.Lab_Point;
		}

		System.DateTime dtNow = System.DateTime.Now;
		System.DateTime dtStart = System.DateTime.FromBinary(lStartGainTime);

		System.TimeSpan time = dtNow-dtStart;

		// Elapsed time is measured against the device clock from the stored DateTime binary.
		// Example: a recipe Time of 600 started 150 seconds ago leaves 450, and any elapsed time
		// past 600 is clamped to 0 below.
		fRemainTime = lGainTime - (long)time.TotalSeconds;

		if (fRemainTime <= 0)
		{
			fRemainTime = 0;
		}

        if (GainProgress != null)
        {
            GainProgress.fillAmount = fRemainTime / lGainTime;
        }

        GainPrice.text = CommonClass.MyPriceToString(iGainPrice);		
		TimeText.text = CommonClass.ToTimeString(fRemainTime);
		Lap_Point.text = iLapPoint.ToString("##,#");

		IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pFindData.Prefab);//아이콘 이미지 정보
		IconGrade.sprite = MyGameManager.GetSD().GetSquareItemGradeSprite(pFindData.Grade);

		if (fRemainTime <= 0)
		{
			OnGain(true);
		}
		else
		{
			OnGain(false);
		}
	}

    public void OpenLabItem()
    {
        if (MyGameManager.GetIM().IsTouchDisable())
        {
            return;
        }

        // OpenItemSlot decides on the unlock and takes the price. On success the slot re-reads its
        // saved data to show the new state, and the game refreshes and saves.
        if (MyGameManager.GetGI().OpenItemSlot(iItemIndex, iUnLockPrice))
        {
            ReSetData();
            MyGameManager.GetGC().RefreshData();
            MyGameManager.GameSave();
        }
        else
        {
            // 돈없음
            MyGameManager.GetGC().ShowMessageBox(1010, 55, 53);
        }
    }

	public void GainLabItem(bool bUseTutorial = false)
	{
	    // The tutorial passes true so it can collect even while touch input is disabled.
	    if (!bUseTutorial)
		{
            // 상점 사용중일땐 터치 못함
			if (MyGameManager.GetIM().IsTouchDisable())
			{
                return;
            }
        }

        OnGain(false);

        SoundManager.Instance.Play_Effect_Sound("ButtonClick");

		// Restarts production from now, so the next countdown runs the full recipe time.
		lStartGainTime = System.DateTime.Now.ToBinary();
		fRemainTime = lGainTime;

		TimeText.text = CommonClass.ToTimeString(lGainTime);

		int iCrateBand = 1;//연출 수익 생성량
		RecipeData pData = RecipeTable.GetDataID(ItemID);

		switch (pData.Grade)
		{
			case 0:
				iCrateBand = 1;
				break;
			case 1:
				iCrateBand = 2;
				break;
			case 2:
				iCrateBand = 3;
				break;
			case 3:
				iCrateBand = 4;
				break;
			case 4:
				iCrateBand = 5;
				break;
		}

		iCrateBand = 1;

		StartCoroutine(CreateGainCoin(iCrateBand, pData.Coin));
		// Stores the new start time so SetGainState can recompute the remaining time on the next
		// load.
		MyGameManager.GetGI().LabItemRefresh(iItemIndex, ItemID, lStartGainTime);
	}

	public void SelectLabItem()
	{
        if (MyGameManager.GetIM().IsTouchDisable())
        {
            return;
        }

        SoundManager.Instance.Play_Effect_Sound("ButtonClick");

        MyGameManager.GetGC().OpenBook(this);
	}

	public void ChangeSlotData()
	{
        if (MyGameManager.GetIM().IsTouchDisable())
        {
            return;
        }

        SoundManager.Instance.Play_Effect_Sound("ButtonClick");

        MyGameManager.GetGC().ShowOffectMessageBox(ItemID, iItemIndex, this);        		
	}

	IEnumerator CreateGainCoin(int iCount, ulong uiValue)
	{
		// Spawns iCount coin effects 0.025 seconds apart, and each effect is given the same coin
		// value.
		for (int i = 0; i < iCount; i++)
		{
			MyGameManager.GetGC().CreateGainEffect(this.transform, uiValue);
			yield return new WaitForSeconds(0.025f);
		}
	}
}
