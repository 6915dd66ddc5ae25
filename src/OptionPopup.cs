using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Option window. Language, music and sound chosen here are kept until the confirm box (MessagePopup
/// type 1001) applies them through DataApply; closing without it drops them.
/// </summary>
public class OptionPopup : MonoBehaviour
{
	public Image BgmImage;
	public Image SoundImage;
	public Image[] LanguageImage = new Image[2];	// 0:korean 1:english

	private int iLanguage;
	private int iBGM;
	private int iSound;

	public void Init(int iGameMode)
	{
		iLanguage = MyGameManager.GetGI().GetLanguage();
		iBGM = MyGameManager.GetGI().GetBGM();
		iSound = MyGameManager.GetGI().GetSound();
		RefreshImage();

		this.gameObject.SetActive(true);

		MyGameManager.GetIM().TouchDisable();
	}

	public bool IsOnOption()
	{
		return this.gameObject.activeSelf;
	}

	public void SelectLanguage(int iSelectLanguage)
	{
		iLanguage = iSelectLanguage;
		RefreshImage();
	}

	public void CheckBGM()
	{
		iBGM = (iBGM == 1) ? 0 : 1;
		RefreshImage();
	}

	public void CheckSound()
	{
		iSound = (iSound == 1) ? 0 : 1;
		RefreshImage();
	}

	public void Apply()
	{
		MyGameManager.GetGC().ShowMessageBox(1001, 50, 51);
	}

	public void Close()
	{
		this.gameObject.SetActive(false);

		MyGameManager.GetIM().TouchEnable();
	}

	public void DataApply()
	{
		bool bChangeBGM = (iBGM != MyGameManager.GetGI().GetBGM());

		MyGameManager.GetGI().SetLanguage(iLanguage);
		MyGameManager.GetGI().SetBGM(iBGM);
		MyGameManager.GetGI().SetSound(iSound);

		// MessagePopup saves before it calls this, so the chosen settings are saved here.
		MyGameManager.GameSave();

		if (bChangeBGM == true)
		{
			if (iBGM == 1)
				MyGameManager.GetGC().PlayLobbyBGM(true);
			else
				MyGameManager.GetGC().StopBGM();
		}
	}

	public void LoadFromCloudInOption()
	{
		MyGameManager.GetGC().ShowGuestDataLoadFromCloud();
	}

	public void SaveToCloudInOption()
	{
		MyGameManager.GetGI().SaveWithCloud();
	}

	void RefreshImage()
	{
		BgmImage.sprite = (iBGM == 1) ? MyGameManager.GetSD().Option_On : MyGameManager.GetSD().Option_Off;
		SoundImage.sprite = (iSound == 1) ? MyGameManager.GetSD().Option_On : MyGameManager.GetSD().Option_Off;

		for (int i = 0; i < LanguageImage.Length; i++)
		{
			LanguageImage[i].sprite = (iLanguage == i) ? MyGameManager.GetSD().Option_On : MyGameManager.GetSD().Option_Off;
		}
	}

	void Update()
	{
		// Escape is also the Android back key.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
		}
	}
}
