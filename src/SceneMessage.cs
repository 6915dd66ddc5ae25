/*
 * Controls two message panels, and Start hides both. The registration box is shown and hidden
 * directly. While the new-innovator box is active, a mouse click in Update dismisses it, except
 * during a one-second guard that ShowNewInnovatorBox arms.
 */
using UnityEngine;
/// <summary>
/// 메시지 표시씬
/// </summary>
public class SceneMessage : MonoBehaviour 
{
    public GameObject RegistMessageBox;
    public GameObject NewInnovatorBox;
    // Use this for initialization
    void Start()
    {
        if (RegistMessageBox)
            RegistMessageBox.SetActive(false);
        if (NewInnovatorBox)
            NewInnovatorBox.SetActive(false);


    }

    /// <summary>
    /// While bCheckMouseDonw is set, clicks are ignored and the delay counts down. The flag clears
    /// once the delay reaches zero, and from then on the next click hides the box.
    /// </summary>
    float fShowInnovatorBoxDelay;
    bool bCheckMouseDonw;
    // Update is called once per frame
    void Update()
    {
        if (NewInnovatorBox)
        {
            if (NewInnovatorBox.activeSelf)
            {
                if (bCheckMouseDonw)
                {
                    fShowInnovatorBoxDelay -= Time.deltaTime;
                    if (fShowInnovatorBoxDelay <= 0)
                    {
                        fShowInnovatorBoxDelay = 0;
                        bCheckMouseDonw = false;
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        HideNewInnovatorBox();
                    }
                }
            }
        }

    }

    public void ShowRegistMessageBox()
    {
        RegistMessageBox.SetActive(true);
    }

    public void HideRegistMessageBox()
    {
        RegistMessageBox.SetActive(false);
    }
    public void ShowNewInnovatorBox()
    {
        // Arms the guard but does not activate the box; the countdown only runs while the box is
        // active.
        fShowInnovatorBoxDelay = 1.0f;
        bCheckMouseDonw = true;
    }
    public void HideNewInnovatorBox()
    {
        NewInnovatorBox.SetActive(false);
    }
}
