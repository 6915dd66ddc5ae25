/*
 * Fades a UI image's alpha from its starting value down to zero on an ease-out-circ curve, once
 * StartEffect is called.
 */
using UnityEngine;

using UnityEngine.UI;

public class UI_FadeOut : MonoBehaviour {

	public float fTimeSpeed = 0.5f;
	public Image TargetImage;

	float fTime;
	Color CurColor = Color.white;

	float fCurValue;
	float fStartValue;

	bool bEffectStart = false;

    // Use this for initialization
    void Start () 
	{
		CurColor = TargetImage.color;
		fStartValue = CurColor.a;
	}




	// Update is called once per frame
	void Update () 
	{
		if (bEffectStart == true)
		{
			// With the default fTimeSpeed of 0.5, the progress value reaches 1.0 after two
			// seconds.
			fTime += Time.deltaTime * fTimeSpeed;


			fCurValue = CommonClass.easeOutCirc(fStartValue, 0.0f, fTime);
			CurColor = TargetImage.color;
			CurColor.a = fCurValue;
			TargetImage.color = CurColor;

		}
	}


	public void StartEffect()
	{
		bEffectStart = true;
		fTime = 0.0f;
	}

}
