/*
 * Fades a black overlay: ShowFadeIn takes its alpha from 1 down to 0 and ShowFadeOut from 0 up to
 * 1. Update steps the alpha each frame until fEffectTime has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageEffect : MonoBehaviour {
	
	public bool bStartEffect;
	public int EffectType;
    public Image EffectImage;

    private float fTimeValue;
    private float fValue;

	// 0 incoming	
	public float fEffectTime = 0.5f;
	/// <summary>
	/// Alpha change per second, set to 1 / fEffectTime so the full swing takes fEffectTime. With
	/// 0.5 it is 2, and fEffectTime must be above zero.
	/// </summary>
	private float fTimeFactor = 1.0f;
	private Color ColorValue = Color.black;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!bStartEffect)
		{
			return;
		}	
		
		fTimeValue += Time.deltaTime;
		      
		if(EffectType == 0)
		{
            fValue -= Time.deltaTime * fTimeFactor;
		}
		else
		{
			fValue += Time.deltaTime * fTimeFactor;
		}

		ColorValue.a = fValue;
		EffectImage.color = ColorValue;

		if(fTimeValue >= fEffectTime)
		{			
			bStartEffect = false;
		}
	}

	public void ShowFadeIn()
	{
        bStartEffect = true;
		EffectType = 0;		
		fTimeValue = 0;
        fValue = 1;
		fTimeFactor = 1.0f/fEffectTime;
		ColorValue = Color.black;
		ColorValue.a = fValue;
	}

	public void ShowFadeOut()
	{
        bStartEffect = true;
		EffectType = 1;
		fTimeValue = 0;
        fValue = 0;
		fTimeFactor = 1.0f/fEffectTime;
		ColorValue = Color.black;
		ColorValue.a = fValue;
	}
}
