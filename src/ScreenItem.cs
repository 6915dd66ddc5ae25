/*
 * Drives one item icon's UI effects from Update. The explanation image fills from 0 to 1 over one
 * second, and the item image fades toward a dark inactive color over half a second. ShowEffect and
 * StartEffect start the fill, and StartEffect also hides the name label until the fill completes.
 * ItemUnActive starts the fade, while ItemActive and OnActive set the final look directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenItem : MonoBehaviour {

    public bool bExplainShowRight = true;
    public Image ImageItem;
    public Image ImageExplain;
    public Text IconName;
    public string ItemName 
    {
        get
        {
            return strItemName;
        }
        set 
        {
            strItemName = value;
        }
    }

    string strItemName =string.Empty;
    bool bShowEffect;
    bool bStartEffect;
    float fFillValue;
    bool bShowFadeOutColor;
    float fCurFadeTime = 0f;
    float fFadeTimeValue;
    float fFadeTime;
    float fFadeEndTime = 0.5f;
    Color FadeColor = Color.white;
    Color FadeStartColor = Color.white;
    Color UnActiveColor = new Color(0.145f, 0.071f, 0f, 1f);

    public void Init()
    {
        // Picks the fill origin from bExplainShowRight. On a fresh component fFillValue is still
        // 0, so the explanation starts empty.
        if(bExplainShowRight == true)
        {
            ImageExplain.fillOrigin = 1;
        }
        else
        {
            ImageExplain.fillOrigin = 0;
        }
        ImageExplain.fillAmount = fFillValue;
        ImageItem.color = UnActiveColor;
        IconName.text = strItemName;
        bShowEffect = false;
        bStartEffect = false;
    }

    /// <summary>
    /// Clears both fill flags so Update stops filling. A fade already started by ItemUnActive is
    /// not stopped here and keeps writing ImageItem.color.
    /// </summary>
    public void OnActive(bool bShowOn)
    {
        bShowEffect = false;
        bStartEffect = false;
       
        ImageExplain.fillAmount = 1f;
        if (IconName != null)
        {
            IconName.gameObject.SetActive(true);
        }

        if (bShowOn == true)
        {
            ImageItem.color = Color.white;
        }
        else
        {
            ImageItem.color = UnActiveColor;
        }
    }
    
	void Start () {
	}
	
    void Update()
    {
        if (bShowEffect == true)
        {
            // The fill grows by one unit per second, so at 60 fps it takes about 60 frames to
            // reach the clamp at 1.
            fFillValue += Time.deltaTime;
            if (fFillValue >= 1f)
            {
                bShowEffect = false;
                fFillValue = 1f;

                if (bStartEffect == true)
                {
                    bStartEffect = false;
                    if (IconName != null)
                    {
                        IconName.gameObject.SetActive(true);
                    }

                }
            }
            ImageExplain.fillAmount = fFillValue;
        }

        if (bShowFadeOutColor == true)
        {
            fCurFadeTime += Time.deltaTime;
            // fFadeTimeValue is 1 / fFadeEndTime = 2, so fFadeTime runs from 0 to 1 over 0.5 s.
            // For example, after 0.25 s the easing is evaluated at 0.5.
            fFadeTime = fCurFadeTime * fFadeTimeValue;

            FadeColor.r = CommonClass.easeOutCubic(FadeStartColor.r, UnActiveColor.r, fFadeTime);
            FadeColor.g = CommonClass.easeOutCubic(FadeStartColor.g, UnActiveColor.g, fFadeTime);
            FadeColor.b = CommonClass.easeOutCubic(FadeStartColor.b, UnActiveColor.b, fFadeTime);

            // The end snaps to UnActiveColor, including its alpha of 1. This replaces the alpha
            // that was copied from the start color during the fade.
            if (fCurFadeTime >= fFadeEndTime)
            {
                FadeColor = UnActiveColor;
                bShowFadeOutColor = false;
            }

            ImageItem.color = FadeColor;
        }
    }

    public void ShowEffect()
    {
        bShowEffect = true;
        fFillValue = 0f;

        ImageExplain.fillAmount = fFillValue;
    }

    public void StartEffect()
    {
        bShowEffect = true;
        bStartEffect = true;
        fFillValue = 0f;

        ImageExplain.fillAmount = fFillValue;

        if (IconName != null)
        {
            IconName.gameObject.SetActive(false);
        }
    }


    public void ItemActive()
    {
        bShowFadeOutColor = false;
        ImageItem.color = Color.white;
        iTween.ColorTo(ImageItem.gameObject, Color.white, 0.5f);
    }

    public void ItemUnActive()
    {
        bShowFadeOutColor = true;
        fCurFadeTime = 0f;
        // Fades from whatever color the image has now. Alpha is held at the start value until the
        // final snap.
        FadeStartColor = ImageItem.color;
        FadeColor.a = FadeStartColor.a;
        fFadeTimeValue = 1f / fFadeEndTime;
    }

}
