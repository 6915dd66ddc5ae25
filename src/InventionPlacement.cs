using UnityEngine;

/// <summary>
/// The offerwall placement of the shop, for the signed-in player (TapJoyID).
/// </summary>
public class InventionPlacement : MonoBehaviour
{
	public void ShowOfferwallPlacement()
	{
		// SceneShop.FreeGemToTapJoy disables touch before; it comes back when the offerwall closes.
		Offerwall.Show(MyGameManager.GetGI().TapJoyID, () =>
		{
			MyGameManager.GetIM().TouchEnable();
		});
	}
}
