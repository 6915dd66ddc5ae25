/*
 * Tweens a UI image's alpha on an ease-out-circ curve. FadeIn takes the alpha from 1 to 0, and
 * FadeOut takes it from 0 to 1, each over 1/fTimeSpeed seconds. With bAutoPlay set, the two
 * alternate without end, starting from an opaque white image; otherwise each stops after one leg.
 */
using UnityEngine;

using UnityEngine.UI;

public class UI_TweenAlpha : MonoBehaviour {

	public bool bAutoPlay = true;
	public float fTimeSpeed = 0.8f;
	public Image TargetImage;

	bool bFadeIn = false;
	bool bFadeOut = false;

	float fTime;
	Color CurColor = Color.white;

	float fCurValue;
	float fStartValue = 1.0f;
	float fEndValue;

    // Use this for initialization
    void Start () 
	{
		// The image is forced to opaque white so that the first FadeIn starts from a fully visible
		// image.
		TargetImage.color = CurColor;

		if (bAutoPlay == true)
		{
			this.FadeIn();
		}
	}




	// Update is called once per frame
	void Update () 
	{
		if (bFadeIn == true)
		{
			fTime += Time.deltaTime * fTimeSpeed;

			// When a leg ends, the exact end alpha is written, so the image lands on that value
			// rather than on the last eased frame. With the default 0.8, one leg lasts 1.25 s.
			if (fTime >= 1.0f)
			{
				CurColor = TargetImage.color;
				CurColor.a = fEndValue;
				TargetImage.color = CurColor;
				// FadeOut resets fTime and swaps the start and end values, so the loop carries on
				// from the alpha where this leg ended.
				if (bAutoPlay == true)
				{
					this.FadeOut();
				}
				else
				{
					bFadeIn = false;
				}
			}
			else
			{
				fCurValue = CommonClass.easeOutCirc(fStartValue, fEndValue, fTime);
				CurColor = TargetImage.color;
				CurColor.a = fCurValue;
				TargetImage.color = CurColor;
			}
		}


		if (bFadeOut == true)
		{
			fTime += Time.deltaTime * fTimeSpeed;

			if (fTime >= 1.0f)
			{
				CurColor = TargetImage.color;
				CurColor.a = fEndValue;
				TargetImage.color = CurColor;

				if (bAutoPlay == true)
				{
					this.FadeIn();
				}
				else
				{
					bFadeOut = false;
				}
			}
			else
			{
				fCurValue = CommonClass.easeOutCirc(fStartValue, fEndValue, fTime);
				CurColor = TargetImage.color;
				CurColor.a = fCurValue;
				TargetImage.color = CurColor;
			}
		}
	}


	public void FadeIn()
	{
		bFadeIn = true;
		bFadeOut = false;
		fTime = 0.0f;

		fStartValue = 1.0f;
		fEndValue = 0.0f;
	}

	public void FadeOut()
	{
		bFadeIn = false;
		bFadeOut = true;
		fTime = 0.0f;

		fStartValue = 0.0f;
		fEndValue = 1.0f;
	}
}
