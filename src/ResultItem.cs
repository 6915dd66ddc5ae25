/*
 * Animates an icon back to where it started: MoveStart records the home world position, MoveEnd
 * captures the current one and starts a 0.25 second ease, and Update moves x and y along that ease
 * each frame before snapping home. SetStartLocation jumps there at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultItem : MonoBehaviour {
	public Image IconImage;
	public Image IconGrade;
	public Text IconName;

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
        // 1 / 0.25 gives 4, so fTime advances from 0 to 1 in a quarter second.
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
}
