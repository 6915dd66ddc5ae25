using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coupon entry. Ok sends the typed code to GameController.CheckCoupon, whose result box re-enables
/// touch; Cancel or Escape only closes and re-enables touch.
/// </summary>
public class CouponPopup : MonoBehaviour
{
	public Text MessageTitleText;

	public Text OkText;

	public Text CancelText;

	public void Init()
	{
		this.gameObject.SetActive(true);

		if (MessageTitleText != null)
			MessageTitleText.text = StringTable.GetDataID(93);

		if (OkText != null)
			OkText.text = StringTable.GetDataID(44);

		if (CancelText != null)
			CancelText.text = StringTable.GetDataID(48);
	}

	public void Ok(string strCode)
	{
		this.gameObject.SetActive(false);

		MyGameManager.GetGC().CheckCoupon(strCode);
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
