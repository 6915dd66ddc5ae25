/*
 * Turns the construction visuals (hammer, hit image, smoke and building) on or off together,
 * playing the animation while they are shown and stopping it when they are hidden.
 */
using UnityEngine;

using UnityEngine.UI;

public class UnderConstructionObject : MonoBehaviour {
	public GameObject Hammer;
	public Image Hammer_hit;
	public GameObject Construction_smoke;
	public GameObject Construction;
	public Animation pAni;

	public void Show(bool bShow) {
		Hammer.SetActive(bShow);
		Hammer_hit.enabled = bShow;
		Construction_smoke.SetActive(bShow);
		Construction.SetActive(bShow);
		if (bShow == true)
		{
			pAni.Play();
		}
		else
		{
			pAni.Stop();
		}

	}
}
