/*
 * One-button notice whose only exit leaves the app: Init activates it and sets text IDs 55, 57 and
 * 44, and Ok, also triggered by Escape, opens a store page URL, hides the box and calls
 * Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageVersionPopup : MonoBehaviour
{
    public Text MessageTitleText;

    public Text MessageText;

    public Text OkText;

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
            MessageText.text = StringTable.GetDataID(57);

        if (OkText != null)
            OkText.text = StringTable.GetDataID(44);
    }

    public void Ok()
    {
        Application.OpenURL("market://details?id=com.GarteVan.Invention");

        this.gameObject.SetActive(false);

        Application.Quit();
    }

    void Update()
    {
        // 아두이노 백키 처리 or 안드로이드 이벤트 처리 때문에 달아야함		
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Ok();
        }
    }
}
