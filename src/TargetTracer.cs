/*
 * Flies a UI coin to a target transform and, when it arrives, pays its coin value into the game
 * data. SetTarget supplies the target and the amount. The coin then moves in one of two ways:
 * MoveStart starts an iTween move over lifeTime, or, when bPlayNow is set, per-frame steering
 * begins after StartDelay and EffectDone is also scheduled at lifeTime. EffectDone plays a sound,
 * spawns the explosion under the target, adds the coins, refreshes and saves, and then destroys
 * the coin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TargetTracer : MonoBehaviour
{
    public float	speed		= 15.0f;
    public float	lifeTime	= 1.0f;
    public float	seekPrecision = 1.3f;
	public float 	StartDelay;
	private float 	spawnTime;
	public float 	noise;
	private float 	sideBias = 1.0f;

	public bool bPlayNow = false;

	public bool	bTracking = false;
	
	public Vector3 dir = Vector3.zero;
	
	public float fForceTime = 0.2f;
	private Vector3 vForceDir = Vector3.zero;

    Transform	Trans;
	RectTransform RTrans;

    public Transform pTargetTrs;

    public Transform EffectParent;

	public RectTransform pTargetRTrs;
	public RectTransform EffectParentRTrs;
	public GameObject explosionEffect;
	ulong	uiCoinValue = 0;

    void Awake()
    {
        Trans = GetComponent<Transform>();
		RTrans = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
		spawnTime = Time.time;
		if (bPlayNow)
		{
			StartCoroutine(StartTrackingAfter(StartDelay));
		   Invoke("EffectDone", lifeTime);
		}

    }

    public void SetTarget(Transform pTarget, ulong uiCoin)
	{
		pTargetRTrs		= pTarget.gameObject.GetComponent<RectTransform>();
		// The target and the effect parent are the same transform, so the explosion appears under
		// the object the coin flies to.
		EffectParentRTrs = pTarget.gameObject.GetComponent<RectTransform>();

		pTargetTrs		= pTarget;
		EffectParent	= pTarget;
		uiCoinValue		= uiCoin;
	}

	public void MoveStart()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"islocal",false,
			"x", EffectParent.position.x,
			"y", EffectParent.position.y,
			"easeType", "easeOutCirc",
			"time", lifeTime,
			"oncomplete", "EffectDone",
			"oncompletetarget", gameObject
		));

		bTracking = false;
	}

    // Update is called once per frame
    void Update()
    {
		// Steering runs only after StartTrackingAfter sets bTracking once StartDelay has passed.
		if (bTracking == false) { return; }

        if (pTargetTrs != null)
        {
			Vector3	vTarget = pTargetRTrs.position;
			fForceTime -= Time.deltaTime;
			if (fForceTime <= 0.0f)
			{
				vForceDir *= 0.5f;
				fForceTime = 0.2f;
			}

			// PingPong minus 0.25 sweeps between -0.25 and 0.25 over each second, so the aim point
			// wobbles sideways by at most a quarter of noise.
			vTarget += transform.right * (Mathf.PingPong(Time.time, 0.5f) - 0.25f) * noise;
			
			Vector3	to = vTarget - RTrans.position;
			
			float	distance = to.magnitude;						
			// Dividing by the distance makes to a unit vector, so only speed sets how far the coin
			// travels each second.
			to /= distance; // normalize

			// For the first fifth of lifeTime (0.2 s with the default 1.0), and while the coin is
			// farther than 3 units away, a sideways push bends the path into a curve.
			if (Time.time - spawnTime < lifeTime * 0.2f && distance > 3.0f)
				to += transform.right * 0.5f * sideBias;
				
			// Each frame, Slerp turns dir toward the aim by deltaTime times seekPrecision, so a
			// larger seekPrecision makes tighter turns.
			dir = Vector3.Slerp(dir, to, Time.deltaTime * seekPrecision);
			RTrans.position += dir * speed * Time.deltaTime;
			
			// The coin counts as arrived once it is within 20 units of the aim point.
			if (Vector3.Distance(RTrans.position, vTarget) <= 20.0f) EffectDone();
        }        
    }



    private void EffectDone()
    {
		bTracking = false;
		SoundManager.Instance.Play_Effect_Sound("GetCoin");

		if (explosionEffect)
		{
			GameObject pEffect = GameObject.Instantiate(explosionEffect);
			if (pEffect != null && pTargetTrs != null)
			{
				pEffect.transform.parent = EffectParent;
				Vector3 vPos = Vector3.zero;
				vPos.z = -50.0f;

				pEffect.transform.localPosition = vPos;
			}
		}

		// The coins are added before the refresh and the save, so both of them see the new total.
		MyGameManager.GetGI().AddCoin(uiCoinValue);
		MyGameManager.GetGC().RefreshData();
		MyGameManager.GameSave();

		Destroy(this.gameObject);
    }

	IEnumerator StartTrackingAfter(float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		bTracking = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		_Debug.Log("OnTriggerEnter2D" + other.name);
	}

	void OnTriggerEnter(Collider other)
	{
		_Debug.Log("OnTriggerEnter" + other.name);
	}

}
