/*
 * Animates a UI Image as a repeating radial progress circle. Start sets the image to a 360-degree
 * fill from the bottom. Each frame, Update advances a 0–1 phase and uses it for both the fill
 * amount and the start-to-end colour blend.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BindCircleForImage : MonoBehaviour 
{
	[SerializeField]
	Image CircleImage;

	[SerializeField]
	Color start;

	[SerializeField]
	Color end;

	float fTime = 0.0f;

	public int timeToComplete = 3;

	// Use this for initialization
	void Start () 
	{
		CircleImage.type = Image.Type.Filled;
		CircleImage.fillMethod = Image.FillMethod.Radial360;
		CircleImage.fillOrigin = (int)Image.Origin360.Bottom;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With timeToComplete 3, the phase grows by deltaTime/3 and wraps to 0 after about three
		// seconds.
		fTime += Time.deltaTime / timeToComplete;
		if( fTime >= 1.0f )
		{
			fTime = 0.0f;
		}

		// The floor keeps a sliver drawn on the frame the phase resets to zero.
		CircleImage.fillAmount = Mathf.Max( fTime , 0.001f );
		CircleImage.color = Color.Lerp( start, end, fTime );
	}



	IEnumerator RadialProgress(float time)
	{	 
		float rate = 1.0f / time;
		float i = 0.0f;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			GetComponent<Renderer>().material.SetFloat("_Cutoff", i);
			yield return 0;
		}
	}
}
