/*
 * Drives the settings popup. ClickSystem opens or closes the popup together with the BGM and sound
 * icons. CheckBGM and CheckSound flip the stored setting through MyGameManager, then show the on
 * or off sprite for its new value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISystemMenu : MonoBehaviour {
    
	public GameObject OptionPopUp;
	public Image BgmImage;
	public Image SoundImage;

    public Button SettingBtn;
    public Button BackBtn;

	int iSystemMenuOn;

	// Use this for initialization
	void Start () {
		// A setting value of 1 means on; any other value shows the off sprite.
		if (MyGameManager.GetGI().GetBGM() == 1) {
			BgmImage.sprite = Singleton<StaticData>.Instance.Option_On;
		} else {
			BgmImage.sprite = Singleton<StaticData>.Instance.Option_Off;
		}

		if (MyGameManager.GetGI().GetSound() == 1) {
			SoundImage.sprite = Singleton<StaticData>.Instance.Option_On;
		} else {
			SoundImage.sprite = Singleton<StaticData>.Instance.Option_Off;
		}

		// The popup and both icons start hidden with iSystemMenuOn 0, matching the closed state
		// that ClickSystem toggles from.
		OptionPopUp.SetActive(false);
		BgmImage.gameObject.SetActive(false);
		SoundImage.gameObject.SetActive(false);
        	
    	iSystemMenuOn = 0;
	}

	// Update is called once per frame
	void Update () {
	}

    public void EnableBtn(bool bEnable)
    {
        // Disabling the Button components stops both buttons reacting to clicks while they stay
        // visible.
        SettingBtn.enabled = bEnable;
        BackBtn.enabled = bEnable;
    }

	public void CheckBGM()
	{
		MyGameManager.GetGI().CheckBGM();

		if (MyGameManager.GetGI().GetBGM() == 1) {
			BgmImage.sprite = Singleton<StaticData>.Instance.Option_On;
		} else {
			BgmImage.sprite = Singleton<StaticData>.Instance.Option_Off;
		}
	}

	public void CheckSound()
	{
		MyGameManager.GetGI().CheckSound();

		if (MyGameManager.GetGI().GetSound() == 1) {
			SoundImage.sprite = Singleton<StaticData>.Instance.Option_On;
		} else {
			SoundImage.sprite = Singleton<StaticData>.Instance.Option_Off;
		}
	}

	public void ClickSystem()
	{
		if(iSystemMenuOn == 0)
		{
			iSystemMenuOn = 1;
			OptionPopUp.SetActive(true);
		}
		else
		{
			iSystemMenuOn = 0;
			OptionPopUp.SetActive(false);
		}
		BgmImage.gameObject.SetActive(iSystemMenuOn == 1);
		SoundImage.gameObject.SetActive(iSystemMenuOn == 1);
	}
}
