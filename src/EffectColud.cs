using UnityEngine;

/// <summary>
/// Cloud that drifts sideways across the screen at a random speed and destroys itself once it
/// passes the far edge.
/// </summary>
public class EffectColud : MonoBehaviour {
    public float CurSpeed = 0f;
    bool bMove = false;
    public float fDeadPos = 0;
	// Use this for initialization
	void Start () {
        SetData();
	}
	
	// Update is called once per frame
	void Update () {
        if (!bMove)
            return;
        
        Vector3 vPos = Vector3.zero;
        vPos = transform.localPosition;
        vPos.x += CurSpeed * Time.deltaTime;
        transform.localPosition = vPos;

        if (CurSpeed > 0f)
        {            
            // The despawn check follows the direction of travel; a cloud moving right dies past
            // +500, one moving left past -500.
            if (vPos.x > fDeadPos)
            {
                bMove = false;
            }
        }
        else
        {            
            if (vPos.x < fDeadPos)
            {
                bMove = false;
            }
        }

        if (!bMove)
            DestroyImmediate(gameObject);
	}

    public void SetData()
    {
        // Speed lies between 1 and 50 or -1 and -50 if Next(n) returns 0 to n-1; a result of 0
        // is moved to -1, so every cloud moves and despawns.
        CurSpeed = 50f - Well512.Next(100);
        if (CurSpeed <= 0f)
            CurSpeed -= 1f;
        Vector3 vPos = Vector3.zero;
        vPos = transform.localPosition;
        if (CurSpeed > 0f)
        {
            fDeadPos = 500f;
            vPos.x = -500f;
        }        
        else
        {
            fDeadPos = -500f;
            vPos.x = 500f;
        }
        // Height ranges from 500 down to about -99 under the same 0 to n-1 assumption.
        vPos.y = 500f - Well512.Next(600);
        transform.localPosition = vPos;

        bMove = true;
    }
}
