using UnityEngine;

/// <summary>
/// Sign-in, achievements and cloud saves. At start it signs in and picks the save: the account's,
/// the guest's, or (signed in with a guest save on the device) it lets SceneLoading ask which.
/// </summary>
public class MyServiceManager : Singleton<MyServiceManager>
{
	public bool bCheckUseGuestData = false;

	private bool bLoadCloudData = false;

	public bool IsAuthenticate
	{
		get { return Social.localUser.authenticated; }
	}

	/// <summary>
	/// Turns true when the save is settled; SceneLoading waits for it.
	/// </summary>
	public bool LoadCloudData
	{
		get { return bLoadCloudData; }
	}

	public void InitAuthenticate()
	{
		Social.localUser.Authenticate((bool bSuccess) =>
		{
			_Debug.Log("InitAuthenticate : " + bSuccess);

			if (bSuccess == false)
			{
				MyGameManager.GetGI().AccountFileLoad("guest");
			}
			else if (System.IO.File.Exists(Application.persistentDataPath + "/Innovator_guest.dat"))
			{
				// The guest data is loaded first, so MessageUseGuestDataPopup's Ok can keep it under
				// the account, and the popup speaks its language; its Ok or Cancel then calls
				// LoadCloudDataOn through SceneLoading.
				MyGameManager.GetGI().AccountFileLoad("guest");
				Singleton<TableDataManager>.Instance.ReloadString();
				bCheckUseGuestData = true;
				return;
			}
			else
			{
				// As MessageUseGuestDataPopup.Cancel: a missing account file starts a new game,
				// saved under the account.
				MyGameManager.GetGI().AccountFileLoad(Social.localUser.id);

				MyGameManager.GetGI().TapJoyID = Social.localUser.id;
				MyGameManager.GetGI().GetGameData.strNickName = Social.localUser.userName;
				MyGameManager.GetGI().GetGameData.strAccountName = Social.localUser.id;

				MyGameManager.GetGI().AccountGameInfoSave(Social.localUser.id);
			}

			LoadCloudDataOn();
		});
	}

	public void LoadCloudDataOn()
	{
		bLoadCloudData = true;
	}

	/// <summary>
	/// A guest is asked to sign in first (MessageSaveCloudDataPopup).
	/// </summary>
	public void SaveToCloud()
	{
		if (IsAuthenticate == false)
		{
			MyGameManager.GetGC().ShowGuestDataSaveToCloud();
			return;
		}

		CloudSave.Save(Social.localUser.id, MyGameManager.GetGI().SerializeObject(MyGameManager.GetGI().GetGameData));
	}

	public void DoAuthenticateFromSaveCloud()
	{
		Social.localUser.Authenticate((bool bSuccess) =>
		{
			_Debug.Log("DoAuthenticateFromSaveCloud : " + bSuccess);

			if (bSuccess == true)
			{
				// As MessageUseGuestDataPopup.Ok: the guest's progress goes on under the account.
				MyGameManager.GetGI().TapJoyID = Social.localUser.id;
				MyGameManager.GetGI().GetGameData.strNickName = Social.localUser.userName;
				MyGameManager.GetGI().GetGameData.strAccountName = Social.localUser.id;

				MyGameManager.GetGI().AccountGameInfoSave(Social.localUser.id);
				MyGameManager.GetGI().DeleteGuestFile();

				SaveToCloud();
			}

			MyGameManager.GetIM().TouchEnable();
		});
	}

	public void UnlockAchievement(string strID)
	{
		Social.ReportProgress(strID, 100.0, (bool bSuccess) =>
		{
			_Debug.Log("UnlockAchievement : " + strID + " - " + bSuccess);
		});
	}

	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}
}
