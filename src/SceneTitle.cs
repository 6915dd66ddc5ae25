/*
 * Runs the title screen: it plays an idle light animation, and a tap either opens a language popup
 * or starts the exit transition. The transition plays a second clip, fades two overlays and hides
 * the tap prompt, and then Update waits for that clip to end before the game controller loads the
 * main menu. A language picked in the popup is stored, logged and saved before the same transition
 * runs. Escape opens the quit box.
 */
using UnityEngine;
using UnityEngine.UI;


public class SceneTitle : MonoBehaviour {

    public GameObject TapToStart;
	public GameObject languagePopup;
	public Text LanguagePopupText;
	public Text LanguageKoreanText;
	public Text LanguageEnglishText;

	string strDebug = string.Empty;

	public GameObject FadeEffect;
	public GameObject FadeEffect02;

	public Button BtnShowEffect;
	public Animation TitleAni;
	public AnimationClip Title_LightAnim_1;
	public AnimationClip Title_LightAnim_2;
	bool bAniEffectPlay;
    
	// Use this for initialization
    void Awake()
    {
		languagePopup.SetActive(false);
		TapToStart.SetActive(true);
	}

	void Start () 
    {
		languagePopup.SetActive(false);
		TapToStart.SetActive(true);

		TitleAni.clip = Title_LightAnim_1;
		TitleAni.Play();
		bAniEffectPlay = false;
	}



	// Update is called once per frame
	void Update () 
    {
		if (bAniEffectPlay == true)
		{
			if (TitleAni.isPlaying == false)
			{
				MyGameManager.GetGC().SelectScene(GameController.SCENENUM.MAINMENU, false);
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MyGameManager.GetGC().ShowMessageBox(Message.MSGBOX_ID.GAMEQUIT, 55, 56);
		}
	}

	public void ShowAniEffect()
	{
		TitleAni.clip = Title_LightAnim_2;
		TitleAni.Play();
		bAniEffectPlay = true;

		FadeEffect.GetComponent<UI_FadeOut>().StartEffect();
		FadeEffect02.GetComponent<UI_FadeOut>().StartEffect();
		// Turning off interactable stops the button from starting the transition again while it
		// plays. A null button is allowed.
		if (BtnShowEffect != null)
		{
			BtnShowEffect.interactable = false;
		}
		TapToStart.SetActive(false);

		_Debug.Log("SceneTitle::ShowAniEffect()");
	}

	public void ShowLanguagePopUp()
	{
		// When SelectedLanguage returns zero, the picker opens with its texts taken from the
		// string table. Any other value goes straight to the transition, unless the popup is
		// already open.
		if (MyGameManager.GetGI().SelectedLanguage() == 0)
		{
			languagePopup.SetActive(true);
			LanguagePopupText.text = StringTable.GetDataID(73);
			LanguageKoreanText.text = StringTable.GetDataID(71);
			LanguageEnglishText.text = StringTable.GetDataID(72);
		}
		else if (languagePopup.activeSelf == false)
		{
			ShowAniEffect();
		}
	}

	public void ShowLanguagePopUp(bool bForce)
	{
		if (bForce == true)
		{
			languagePopup.SetActive(true);
			LanguagePopupText.text = StringTable.GetDataID(73);
			LanguageKoreanText.text = StringTable.GetDataID(71);
			LanguageEnglishText.text = StringTable.GetDataID(72);
		}
	}

	public void StartTitle()
	{
		languagePopup.SetActive(false);
		TapToStart.SetActive(true);
	}

	public void GoMainScene(int iSelectLanguage)
	{
		languagePopup.SetActive(false);

		_Debug.Log("SceneTitle::GoMainScene : " + iSelectLanguage);
		bool bLanguageChage = false;
		// This comparison has to come before SetLanguage, while the stored value is still the old
		// one. The UI refresh below runs only when the language really changes.
		if (iSelectLanguage != MyGameManager.GetGI().GetLanguage())
		{
			bLanguageChage = true;
		}
		MyGameManager.GetGI().SetLanguage(iSelectLanguage);



		if (iSelectLanguage == 0)
		{
			MyGameManager.GA_LogEvent("InventionCity_Play", "Title Scene", "Language Select : Korean", iSelectLanguage);
		}
		else
		{
			MyGameManager.GA_LogEvent("InventionCity_Play", "Title Scene", "Language Select : English", iSelectLanguage);
		}
		if (bLanguageChage == true)
		{
			MyGameManager.GetGC().RefreshLanguage(false);
		}

		MyGameManager.GameSave();

		ShowAniEffect();
	}

	
}
