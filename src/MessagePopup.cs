/*
 * Modal message box whose buttons and follow-up actions depend on an integer message type kept in
 * iMsgType. A caller opens it with one of the Init overloads, which fill the labels from
 * StringTable and activate the object; ChangeMessage can later swap the body and record mMsgID.
 * The Apply, Cancel and Ok handlers, reached from buttons or from the Escape key in Update, close
 * the box and then act on the stored type, with several paths giving touch input back through
 * MyGameManager.GetIM().TouchEnable().
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : MonoBehaviour
{
    public Text MessageTitleText;

    public Text MessageText;

    public Text ApplyText;

    public Text CancelText;

    public Text OkText;

    public GameObject ApplyObject;
    public GameObject CancelObject;
    public GameObject OkObject;

    /// <summary>
    /// Picks which buttons Init shows and what Apply, Ok and Escape do; it stays set after the box
    /// is hidden.
    /// </summary>
    public int iMsgType = 0;
    /// <summary>
    /// Last body string ID set by ChangeMessage; Ok reads it only when iMsgType is 1020.
    /// </summary>
    public int mMsgID = 0;

    /// <summary>
    ///  게임 종료?
    /// </summary>
    public bool IsShowExitBox()
    {
        // An inactive box never counts, even though iMsgType may still hold the exit type from an
        // earlier showing.
        if (!this.gameObject.activeSelf)
            return false;

        if (iMsgType == Message.MSGBOX_ID.GAMEQUIT)
            return true;

        return false;
    }

    /// <summary>
    /// Fills the labels from fixed IDs 50, 51, 45 and 48 and shows the box, but leaves iMsgType and
    /// button visibility as an earlier call set them.
    /// </summary>
    public void Init()
    {
        if (MessageTitleText != null)
            MessageTitleText.text = StringTable.GetDataID(50);

        if (MessageText != null)
            MessageText.text = StringTable.GetDataID(51);

        if (ApplyText != null)
            ApplyText.text = StringTable.GetDataID(45);

        if (CancelText != null)
            CancelText.text = StringTable.GetDataID(48);

        this.gameObject.SetActive(true);
    }

    public void Init(int iType, int iMsgTitleID, int iMsgID)
    {
        iMsgType = iType;
        if (MessageTitleText != null)
            MessageTitleText.text = StringTable.GetDataID(iMsgTitleID);

        if (MessageText != null)
            MessageText.text = StringTable.GetDataID(iMsgID);

        // All three buttons are hidden first, so each branch below only turns on what it needs;
        // type 1020 matches no branch and ends with no button visible.
        if (ApplyObject != null)
            ApplyObject.SetActive(false);

        if (CancelObject != null)
            CancelObject.SetActive(false);

        if (OkObject != null)
            OkObject.SetActive(false);

        // Types 1010–1011, 1004, 1007–1008, 1005 and 1021 each get a single Ok button labelled
        // with string 44.
        if (iMsgType >= 1010 && iMsgType <= 1011)
        {
            if (OkObject != null)
            {
                OkObject.SetActive(true);
                OkText.text = StringTable.GetDataID(44);
            }
        }
        else if (iMsgType == 1004) // 튜토리얼 취소
        {
            if (OkObject != null)
            {
                OkObject.SetActive(true);
                OkText.text = StringTable.GetDataID(44);
            }
        }
        else if (iMsgType >= 1007 && iMsgType <= 1008)
        {
            if (OkObject != null)
            {
                OkObject.SetActive(true);
                OkText.text = StringTable.GetDataID(44);
            }
        }
        else if (iMsgType == 1001)
        {
            // Type 1001 gets Apply and Cancel, the same pair as the fallback branch below.
            if (ApplyObject != null)
            {
                ApplyObject.SetActive(true);
                ApplyText.text = StringTable.GetDataID(44);
            }

            if (CancelObject != null)
            {
                CancelObject.SetActive(true);
                CancelText.text = StringTable.GetDataID(48);
            }
        }
        else if (iMsgType == 1005)
        {
            if (OkObject != null)
            {
                OkObject.SetActive(true);
                OkText.text = StringTable.GetDataID(44);
            }
        }
        else if (iMsgType == 1021)
        {
            if (OkObject != null)
            {
                OkObject.SetActive(true);
                OkText.text = StringTable.GetDataID(44);
            }
        }
        else if (iMsgType != 1020)
        {
            // Fallback for any other type except 1020; for example type 1003 or 1006 lands here
            // and gets Apply and Cancel.
            if (ApplyObject != null)
            {
                ApplyObject.SetActive(true);
                ApplyText.text = StringTable.GetDataID(44);
            }

            if (CancelObject != null)
            {
                CancelObject.SetActive(true);
                CancelText.text = StringTable.GetDataID(48);
            }
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Forces the Ok button on; Apply and Cancel keep whatever visibility Init gave them, and
    /// iMsgType is unchanged.
    /// </summary>
    public void ChangeMessage(int iMsgID)
    {
        if (OkObject != null)
        {
            OkObject.SetActive(true);
            OkText.text = StringTable.GetDataID(44);
        }

        if (MessageText != null)
            MessageText.text = StringTable.GetDataID(iMsgID);

        // Ok uses this for type 1020, where ID 66 triggers a controller reset.
        mMsgID = iMsgID;
    }

    public void Apply()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");

        this.gameObject.SetActive(false);

        // Types without a case, including 1005, only close the box; touch input comes back here
        // only in case 1001.
        switch (iMsgType)
        {
            case 1001: // 옵션
                MyGameManager.GameSave();

                MyGameManager.GetGC().RefreshLanguage(true);

                MyGameManager.GetIM().TouchEnable();
                break;

            case Message.MSGBOX_ID.GAMEQUIT: // 무조건 끝남 { 종료->예 }
                MyGameManager.Exit();
                UnityEngine.SceneManagement.SceneManager.LoadScene("exit_scene");
                break;

            case 1003: // 튜토리얼 취소
                MyGameManager.GetGC().SelectScene(GameController.SCENENUM.MAINMENU, true);
                break;

            case 1005:
                break;

            case 1006://스토리모드 취소 { 타워->취소->예 }
                // The current stage is saved from GameScene before the switch to the main menu.
                MyGameManager.CurStageSave(MyGameManager.GetGC().GameScene);

                MyGameManager.GetGC().SelectScene(GameController.SCENENUM.MAINMENU, true);
                break;

            case 1009:
                MyGameManager.GetGC().InitNewStoryMode();
                break;
        }
    }

    public void Cancel()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        this.gameObject.SetActive(false);

        // The exit box leaves input as it is; every other type gets touch input back.
        if (iMsgType != Message.MSGBOX_ID.GAMEQUIT)
            MyGameManager.GetIM().TouchEnable();
    }
    public void Ok()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        this.gameObject.SetActive(false);

        if (iMsgType == 1004) // 튜토리얼 중간 없음으로 돌아감
        {
            // Type 1004 calls ReUseBackBlock instead of re-enabling touch.
            MyGameManager.GetGC().ReUseBackBlock();
        }
        else if (iMsgType == 1008) // 튜토리얼 종료
        {
            // Data refresh and tutorial reset run before the main menu is selected, then the menu
            // is refreshed and input restored.
            MyGameManager.GetGC().RefreshData();
            MyGameManager.GetGC().ResetTutorial();

            MyGameManager.GetGC().SelectScene(GameController.SCENENUM.MAINMENU, true);
            MyGameManager.GetGC().RefreshMenu();
            MyGameManager.GetIM().TouchEnable();
        }        
        else if(iMsgType == 1020)
        {
            // Only mMsgID 66 has an extra action; any other ID just closes and restores input.
            switch(mMsgID)
            {
                case 66: // 준비가 잘못된 경우
                    MyGameManager.GetGC().Reset();
                    break;
            }

            this.gameObject.SetActive(false);
            MyGameManager.GetIM().TouchEnable();
        }
        else
            MyGameManager.GetIM().TouchEnable();
    }

    /// <summary>
    /// Unity calls Update only while this object is active, so the keys are handled only while the
    /// box is shown.
    /// </summary>
    void Update()
    {
        // 아두이노 백키 처리 or 안드로이드 이벤트 처리 때문에 달아야함		
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On any type other than the exit box, Escape runs Ok even when Apply and Cancel are
            // the visible buttons, so type 1001 closes without Apply's save.
            if (iMsgType == Message.MSGBOX_ID.GAMEQUIT) //읽어야하는 경우에는 꺼짐
                Cancel();
            else
                Ok();
        }

        if (Input.GetKeyDown(KeyCode.Home))
        {
            if (iMsgType == 1004)
            {
                // Home matters only for type 1004 and does not close the box.
                MyGameManager.GetGC().TutorialOfficeCancel();
            }
        }
    }
}
