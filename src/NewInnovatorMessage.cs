/*
 * Popup announcing a recipe: SetData fills in the icon, name, grade, time and coin value, and
 * ShowMessage activates the popup with a scale pop from 0.1 to 1.2 to 1 plus a position tween.
 * Dismissing it, with the OK button or Escape, plays a swell to 1.25 and a shrink to 0. The popup
 * is then hidden, its scale restored and the parent SceneGame told. Each stage of both animations
 * is chained through an iTween completion callback that names the next method.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewInnovatorMessage : MonoBehaviour {
	public Image IconImage;//아이콘 이미지
	public Image IconGrade;
	public Text IconName;//이름:
    public GameObject NewIcon;//뉴 아이콘

	public Text TxtGold;
	public Text TxtTime;
	
	public Button btnOk;
	public Button btnExit;
	
	public GameObject pParentScene;

	public TweenPosition EffectTween;

    public Text OkText;
    public Text TitleText;

    /// <summary>
    /// Set when dismissal starts so that repeated Escape presses do not restart the closing
    /// animation; ShowMessage clears it.
    /// </summary>
    bool bDoneMessageStartEvent = false;

	// Use this for initialization
	void Start () {
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes this popup only when the shared message popup is not showing.
            if (MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf == false)
            {
                if (bDoneMessageStartEvent == false)
                {
                    DoneMessageEffect_Start();
                }
            }
        }
    }

	public void SetData(RecipeData pData, bool bNew)
	{
		// 초기화		
		IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
		IconName.text = StringTable.GetDataID(pData.NameID);
		IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);

		TxtTime.text = CommonClass.ToTimeString(pData.Time);
		TxtGold.text = CommonClass.MyPriceToString(pData.Coin);

        if (NewIcon != null)
        {
    		NewIcon.SetActive(false);
        }

        // The OK handler is replaced only once the tutorial flag reads 1; otherwise the button
        // keeps whatever listeners it already has.
        if (MyGameManager.GetGI().WasDoneTutorial() == 1)
        {
            btnOk.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction pCall = () =>
            {
                DoneMessageEffect_Start();
            };
            btnOk.onClick.AddListener(pCall);
        }

        OkText.text = StringTable.GetDataID(44);
        TitleText.text = StringTable.GetDataID(40);
    }

    public void ShowMessage()
    {
        this.gameObject.SetActive(true);

        StartEffect_Start();
        EffectTween.transform.localPosition = EffectTween.from;
        EffectTween.ResetToBeginning();
        EffectTween.PlayForward();

        bDoneMessageStartEvent = false;
    }

    public void HideMessage()
    {
        this.gameObject.SetActive(false);
    }

    public void DoneMessageEffect_Start(bool bForceSelect = false)
    {
        bDoneMessageStartEvent = true;

        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        
        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 1.25f, "y", 1.25f, "z", 1.25f, "easeType", "easeOutCirc", "time", 0.2f, "oncomplete", "DoneMessageEffect_End", "oncompletetarget", this.gameObject));
    }

    public void DoneMessageEffect_End()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 0f, "y", 0f, "z", 0f, "easeType", "easeOutCirc", "time", 0.2f, "oncomplete", "DoneMessageEffect_Done", "oncompletetarget", this.gameObject));        
    }

    public void DoneMessageEffect_Done()
    {
        // The closing animation leaves the scale at 0, so it is set back to one before the object
        // is hidden.
        this.transform.localScale = Vector3.one;
        this.gameObject.SetActive(false);

        // DoneNewMessage runs only if pParentScene carries a SceneGame; otherwise the popup simply
        // closes.
        SceneGame pSceneGame = pParentScene.GetComponent<SceneGame>();

        if (pSceneGame != null)
        {
            pSceneGame.DoneNewMessage();
        }
    }

    public void StartEffect_Start()
    {
        // The pop starts from a tenth of full size, overshoots to 1.2 and then settles at 1 in
        // StartEffect_End.
        this.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 1.2f, "y", 1.2f, "z", 1.2f, "easeType", "easeOutCirc", "time", 0.2f, "oncomplete", "StartEffect_End", "oncompletetarget", this.gameObject));
    }

    public void StartEffect_End()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 1f, "y", 1f, "z", 1f, "easeType", "easeOutCirc", "time", 0.2f, "oncomplete", "StartEffect_Done", "oncompletetarget", this.gameObject));
    }

    public void StartEffect_Done()
    {
    }
}
