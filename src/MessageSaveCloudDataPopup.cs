/*
 * Two-button prompt: Init activates the box and labels it from StringTable, Ok hides it and starts
 * Singleton<MyServiceManager>.Instance.DoAuthenticateFromSaveCloud(), and Cancel, also reached
 * with Escape, hides it and restores touch input.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageSaveCloudDataPopup : MonoBehaviour
{
    public Text MessageTitleText;

    public Text MessageText;

    public Text OkText;

    public Text CancelText;

    public bool IsShowBox()
    {
        // Reports only whether the object is active.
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
            MessageText.text = StringTable.GetDataID(149);

        if (OkText != null)
            OkText.text = StringTable.GetDataID(44);

        if (CancelText != null)
            CancelText.text = StringTable.GetDataID(48);
    }

    public void Ok()
    {
        this.gameObject.SetActive(false);

        // Unlike Cancel, this path does not re-enable touch input here.
        Singleton<MyServiceManager>.Instance.DoAuthenticateFromSaveCloud();
    }

    public void Cancel()
    {
        this.gameObject.SetActive(false);

        MyGameManager.GetIM().TouchEnable();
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
