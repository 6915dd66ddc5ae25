/*
 * Drives a speech balloon. SetText stores the target string, and StartTextAnimation either writes
 * all of it at once or starts a typewriter reveal. Update then advances both the reveal and a
 * looping helper portrait on timers fed by Time.deltaTime. The helper frames come from StaticData,
 * so its sprites must be loaded before this component's Awake. During the reveal, a '<' followed
 * by 'n' becomes a line break, and a '<' followed by 'c' is copied through its closing tag in one
 * step, so rich-text color spans appear whole.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TalkBalloon : MonoBehaviour
{

    public Text NameText;
    public Text HelperText;

    public Image Helper;

    public GameObject TouchHand;

    /// <summary>
    /// Seconds per helper frame; TextFrameForTime is the number of seconds per revealed character.
    /// </summary>
    public float FrameForTime = 1;
    public float TextFrameForTime = 0.5f;

    /// <summary>
    /// Index in strDestText of the character last written; -1 means markup at index 0 is still
    /// waiting for Update.
    /// </summary>
    int iTextCount = 0;

    string strDestText = string.Empty;
    /// <summary>
    /// When true, StartTextAnimation has already written the full text, and Update only waits one
    /// TextFrameForTime before ending the animation.
    /// </summary>
    bool bSkipText = false;
    bool bAnimationText = false;
    bool bShowHelperAnimation = false;
    int iAnimationIndex = 0;

    float fTimeFrame = 0;
    float fTextTimeFrame = 0;

    public bool ShowAnimationText()
    {
        return bAnimationText;
    }

    public void ShowTouchHand(bool bShow)
    {
        TouchHand.SetActive(bShow);
    }

    /// <summary>
    /// Shows helper frame 0 and empties the text. GetHelperAnimationSprite(0) throws if StaticData
    /// has not loaded its helper frames yet.
    /// </summary>
    void Awake()
    {
        iAnimationIndex = 0;
        Helper.sprite = StaticData.Instance.GetHelperAnimationSprite(0);

        iTextCount = 0;
        strDestText = string.Empty;
        HelperText.text = string.Empty;
        bShowHelperAnimation = false;
        bAnimationText = false;
    }

    void Start()
    {
        ShowTouchHand(false);
    }

    void Update()
    {
        // With four helper frames and FrameForTime set to 1, the portrait shows frame 1, then 2,
        // then 3, and then wraps to 0, changing once per second while the flag is set.
        if (bShowHelperAnimation)
        {
            fTimeFrame += Time.deltaTime;
            if (fTimeFrame >= FrameForTime)
            {
                fTimeFrame = 0;
                iAnimationIndex++;

                if (iAnimationIndex >= StaticData.Instance.GetHelperAnimationCount())
                    iAnimationIndex = 0;

                Helper.sprite = StaticData.Instance.GetHelperAnimationSprite(iAnimationIndex);
            }
        }

        if (bAnimationText)
        {
            fTextTimeFrame += Time.deltaTime;

            if (fTextTimeFrame >= TextFrameForTime)
            {
                if (!bSkipText)
                {
                    fTextTimeFrame = 0;

                    // Index 0 was shown by StartTextAnimation unless it starts markup, so the
                    // loop starts at the second character, or at the first for markup.
                    iTextCount++;

                    // Reaching the end clears bAnimationText, so ShowAnimationText returns false,
                    // and the portrait is reset to frame 0.
                    if (iTextCount >= strDestText.Length)
                    {
                        bAnimationText = false;
                        StopHelperAnimation();
                    }
                    else
                    {
                        bool isLineFeed = false;
                        // This reads the character after '<', so a '<' must never be the last
                        // character of the text.
                        if (strDestText[iTextCount] == '<')
                        {
                            // iTextCount moves onto the 'n', and isLineFeed stops that character
                            // from being printed. The two characters '<n' therefore produce one
                            // line break, and the next tick resumes after them.
                            if (strDestText[iTextCount + 1] == 'n')
                            {
                                HelperText.text += "\n";
                                iTextCount++;
                                isLineFeed = true;
                            }
                            else if (strDestText[iTextCount + 1] == 'c')
                            {
                                // Everything up to the next '<' is copied, then the closing tag up
                                // to its '>', and the '>' itself is added by the append below. For
                                // example, <color=red>Hi</color> is written whole in one tick. The
                                // text must contain a later '<' and '>', or the scan runs past the
                                // end and throws.
                                HelperText.text += strDestText[iTextCount].ToString();

                                while (strDestText[++iTextCount] != '<')
                                {
                                    HelperText.text += strDestText[iTextCount].ToString();
                                }
                                HelperText.text += strDestText[iTextCount].ToString();

                                while (strDestText[++iTextCount] != '>')
                                {
                                    HelperText.text += strDestText[iTextCount].ToString();
                                }
                            }
                        }

                        // A '<' followed by any other character is written as plain text here.
                        if (!isLineFeed)
                            HelperText.text += strDestText[iTextCount].ToString();

                    }
                }
                else
                {
                    bAnimationText = false;
                    StopHelperAnimation();
                }
            }
        }
    }

    public void ShowHelperAnimation()
    {
        bShowHelperAnimation = true;
        iAnimationIndex = 0;
    }

    IEnumerator StopHelperAnimation(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        StopHelperAnimation();
    }

    public void StopHelperAnimation()
    {
        bShowHelperAnimation = false;
        iAnimationIndex = 0;
        Helper.sprite = StaticData.Instance.GetHelperAnimationSprite(iAnimationIndex);
    }

    public void SetText(string strText)
    {
        strDestText = strText;
    }

    /// <summary>
    /// Call SetText first. bSkip defaults to true, which writes the whole text immediately and
    /// handles markup the same way Update does.
    /// </summary>
    public void StartTextAnimation(bool bSkip = true)
    {
        ShowTouchHand(false);
        bAnimationText = true;
        iTextCount = 0;
        HelperText.text = string.Empty;
        bSkipText = bSkip;
        if (bSkip)
        {
            iTextCount = 0;
            bool isLineFeed = false;

            while (iTextCount < strDestText.Length)
            {
                isLineFeed = false;
                if (strDestText[iTextCount] == '<')
                {
                    if (strDestText[iTextCount + 1] == 'n')
                    {
                        HelperText.text += "\n";
                        iTextCount++;
                        isLineFeed = true;
                    }
                    else if (strDestText[iTextCount + 1] == 'c')
                    {
                        HelperText.text += strDestText[iTextCount].ToString();

                        while (strDestText[++iTextCount] != '<')
                        {
                            HelperText.text += strDestText[iTextCount].ToString();
                        }
                        HelperText.text += strDestText[iTextCount].ToString();

                        while (strDestText[++iTextCount] != '>')
                        {
                            HelperText.text += strDestText[iTextCount].ToString();
                        }
                    }
                }

                if (!isLineFeed)
                {
                    HelperText.text += strDestText[iTextCount].ToString();
                }
                iTextCount++;

            }
        }
        else
        {
            // strDestText must be non-empty here, or indexing character 0 throws. Markup at
            // index 0 is left to Update, which reads from iTextCount + 1.
            if (strDestText[iTextCount] == '<')
                iTextCount = -1;
            else
                HelperText.text = strDestText[iTextCount].ToString();
        }


        // The name comes from StringTable, so TableDataManager must already have loaded it; an
        // unknown ID yields null.
        NameText.text = StringTable.GetDataID(39);

        // The helper portrait starts moving only here, after the text state has been set.
        ShowHelperAnimation();
    }

}
