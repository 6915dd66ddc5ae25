using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to load the cloud save; Ok signs in, puts the account's cloud save in place of the
/// game data and resets the game screen. Cancel or Escape only closes and re-enables touch.
/// </summary>
public class MessageLoadCloudDataPopup : MonoBehaviour
{
	public Text MessageTitleText;

	public Text MessageText;

	public Text OkText;

	public Text CancelText;

	public void Init()
	{
		this.gameObject.SetActive(true);

		if (MessageTitleText != null)
			MessageTitleText.text = StringTable.GetDataID(55);

		if (MessageText != null)
			MessageText.text = StringTable.GetDataID(150);

		if (OkText != null)
			OkText.text = StringTable.GetDataID(44);

		if (CancelText != null)
			CancelText.text = StringTable.GetDataID(48);
	}

	public void Ok()
	{
		this.gameObject.SetActive(false);

		Social.localUser.Authenticate((bool bSuccess) =>
		{
			string strData = null;
			if (bSuccess == true)
				strData = CloudSave.Load(Social.localUser.id);

			// Without a cloud save for the account the game data stays as it is.
			if (string.IsNullOrEmpty(strData) == false)
			{
				MyGameManager.GetGI().SetGameData((GameData)MyGameManager.GetGI().DeserializeObject(strData));
				MyGameManager.GetGI().CheckCurLabPoint();

				MyGameManager.GetGI().AccountGameInfoSave(Social.localUser.id);
				MyGameManager.GetGI().DeleteGuestFile();

				// Strings follow the loaded language, then the game goes back to the title.
				MyGameManager.GetGC().RefreshLanguage(false);

				// The music follows the loaded setting too.
				if (MyGameManager.GetGI().GetBGM() == 1)
					MyGameManager.GetGC().PlayLobbyBGM(true);
				else
					MyGameManager.GetGC().StopBGM();
			}

			MyGameManager.GetIM().TouchEnable();
		});
	}

	public void Cancel()
	{
		this.gameObject.SetActive(false);

		MyGameManager.GetIM().TouchEnable();
	}

	void Update()
	{
		// Escape is also the Android back key.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Cancel();
		}
	}
}
