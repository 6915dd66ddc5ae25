/*
 * Returns a dragged icon to where it started: MoveStart stores the home world position, MoveEnd
 * captures the drop point and starts a timed ease back, and Update moves x and y each frame until
 * the icon lands. It can also hide its attached effect, with an optional sound. It can scale up or
 * down and then destroy itself through an iTween completion callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectItem : MonoBehaviour {
	public Image IconImage;
	public Text IconName;
    public Image IconGrade;
    public GameObject Effect;

    public int ItemID;

    float fTime = 0.0f;
    float fTimeValue = 0.0f;
    Vector3 vFirstLocation = Vector3.zero;
    Vector3 vLastLocation = Vector3.zero;
    float fMaxTime = 0.25f;
    bool bReMove = false;

	void Update () {
        if (bReMove)
        {
            fTime += Time.deltaTime * fTimeValue;
            float fTempX = CommonClass.easeInOutQuad(vLastLocation.x, vFirstLocation.x, fTime);
            float fTempY = CommonClass.easeInOutQuad(vLastLocation.y, vFirstLocation.y, fTime);

            Vector3 vTempPos = new Vector3(fTempX, fTempY, vFirstLocation.z);

            this.transform.position = vTempPos;

            // fTime can pass 1 on the last frame, so the position is snapped exactly to
            // vFirstLocation.
            if (fTime >= 1.0f)
            {
                bReMove = false;
                this.transform.position = vFirstLocation;
            }
        }		
	}

	// 트위치 이동
	public void MoveStart()
	{
        vFirstLocation = this.transform.position;
	}

	public void MoveEnd()
	{
        vLastLocation = this.transform.position;        
        bReMove = true;
        // With fMaxTime at 0.25 this is 4, so fTime goes from 0 to 1 in a quarter second.
        fTimeValue = 1.0f / fMaxTime;
        fTime = 0;
	}

    public void SetStartLocation()
    {
        bReMove = false;
        this.transform.position = vFirstLocation;
    }

    public bool IsMove()
    {
        return bReMove;
    }

    public void EffectOff()
    {
        // The sound plays only when the sound setting reads 1.
        if (MyGameManager.GetGI().GetSound() == 1)
        {
            new OTSound("Unlock_Attach");
        }
        Effect.SetActive(false);
    }

    public void FadeOut(float fDelay)
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 1.5f, "y", 1.5f, "z", 1.5f, "easeType", "easeOutCirc", "time", 0.5f, "delay", fDelay, "oncomplete", "SelfDestory", "oncompletetarget", this.gameObject));
    }

    public void ScaleDown()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("islocal", true, "x", 0.5f, "y", 0.5f, "z", 0.5f, "easeType", "easeOutCirc", "time", 0.5f, "oncomplete", "SelfDestory", "oncompletetarget", this.gameObject));
    }

    public void SelfDestory()
    {
        DestroyImmediate(gameObject);
    }
}
