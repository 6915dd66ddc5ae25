/*
 * Same one-button notice pattern with body string 75: ShowPopUp sets title 55 and activates the
 * box, and Ok or the Escape key plays the click sound and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopupAlertLabOpen : MonoBehaviour
{
    public Text MessageTitleText;

    public Text MessageText;

    public void ShowPopUp()
    {
        if (MessageTitleText != null)
            MessageTitleText.text = StringTable.GetDataID(55);

        if (MessageText != null)
            MessageText.text = StringTable.GetDataID(75);

        this.gameObject.SetActive(true);
    }

    public void Ok()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");

        this.gameObject.SetActive(false);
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
