/*
 * Prompt shown once a Social.localUser account is available, deciding what happens to guest data.
 * Both answers bind the game data to the local user's id and name, save it under that id and
 * delete the guest file. Cancel, also reached with Escape, first loads the account's own file,
 * while Ok skips that load and saves whatever data is already held. Either way control then goes
 * to mSceneLoading if one is assigned, otherwise the game controller is reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageUseGuestDataPopup : MonoBehaviour
{
    public Text MessageTitleText;

    public Text MessageText;

    public Text OkText;

    public Text CancelText;

    /// <summary>
    /// Optional; when null, both answers fall back to MyGameManager.GetGC().Reset().
    /// </summary>
    public SceneLoading mSceneLoading;

    public bool IsShowBox()
    {
        if (!this.gameObject.activeSelf)
            return false;

        return true;
    }

    public void Init()
    {
        this.gameObject.SetActive(true);

        if (MessageTitleText != null)
            MessageTitleText.text = StringTable.GetDataID(55);

        if (MessageText != null)
            MessageText.text = StringTable.GetDataID(99);

        if (OkText != null)
            OkText.text = StringTable.GetDataID(44);

        if (CancelText != null)
            CancelText.text = StringTable.GetDataID(48);
    }

    public void Ok()
    {
        MyGameManager.GetGI().TapJoyID = Social.localUser.id;
        MyGameManager.GetGI().GetGameData.strNickName = Social.localUser.userName;
        MyGameManager.GetGI().GetGameData.strAccountName = Social.localUser.id;

        MyGameManager.GetGI().AccountGameInfoSave(Social.localUser.id);

        // Deleted after the save call, so the data is written under the account id before the
        // guest copy goes.
        MyGameManager.GetGI().DeleteGuestFile();

        this.gameObject.SetActive(false);

        if (mSceneLoading != null)
        {
            mSceneLoading.UseGuestDataPopUpResult();
        }
        else
            MyGameManager.GetGC().Reset();
    }

    public void Cancel()
    {
        // Loaded before the fields below are set, so nickname and account name come from
        // Social.localUser rather than from the loaded file.
        MyGameManager.GetGI().AccountFileLoad(Social.localUser.id);

        MyGameManager.GetGI().TapJoyID = Social.localUser.id;
        MyGameManager.GetGI().GetGameData.strNickName = Social.localUser.userName;
        MyGameManager.GetGI().GetGameData.strAccountName = Social.localUser.id;

        MyGameManager.GetGI().AccountGameInfoSave(Social.localUser.id);

        MyGameManager.GetGI().DeleteGuestFile();

        this.gameObject.SetActive(false);

        if (mSceneLoading != null)
        {
            mSceneLoading.UseGuestDataPopUpResult();
        }
        else
            MyGameManager.GetGC().Reset();
    }

    void Update()
    {
        // 아두이노 백키 처리 or 안드로이드 이벤트 처리 때문에 달아야함		
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Cancel();
        }
    }
}
