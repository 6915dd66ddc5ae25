// Stand-in for iTween (the tweening library): MoveTo, RotateTo, ScaleTo, ShakePosition and ColorTo run as a component on the tweened object over simulated time, then send oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static System.Random s_Random = new System.Random();

	string m_strType;
	Hashtable m_Args;
	float m_fTime;
	float m_fDelay;
	float m_fElapsed;
	bool m_bRunning;
	bool m_bLocal;
	Vector3 m_vFrom;
	Vector3 m_vTo;
	Color m_cFrom;
	Color m_cTo;
	Renderer m_pRenderer;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable pTable = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
		{
			pTable.Add(args[i], args[i + 1]);
		}
		return pTable;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

	public static void ColorTo(GameObject target, Color color, float time)
	{
		Launch(target, Hash("color", color, "time", time), "color");
	}

	// Keys are lower-cased as iTween does, so a misspelt key is simply never read.
	static void Launch(GameObject target, Hashtable args, string strType)
	{
		Hashtable pArgs = new Hashtable();
		foreach (DictionaryEntry pEntry in args)
		{
			pArgs[pEntry.Key.ToString().ToLower()] = pEntry.Value;
		}
		iTween pTween = target.AddComponent<iTween>();
		pTween.m_strType = strType;
		pTween.m_Args = pArgs;
		pTween.m_fTime = pTween.GetFloat("time", 1f);
		pTween.m_fDelay = pTween.GetFloat("delay", 0f);
		pTween.m_bLocal = pArgs.Contains("islocal") && (bool)pArgs["islocal"];
	}

	float GetFloat(string strKey, float fDefault)
	{
		return m_Args.Contains(strKey) ? Convert.ToSingle(m_Args[strKey]) : fDefault;
	}

	Vector3 GetTarget(Vector3 vFrom)
	{
		return new Vector3(GetFloat("x", vFrom.x), GetFloat("y", vFrom.y), GetFloat("z", vFrom.z));
	}

	void Update()
	{
		if (m_strType == null) { return; }
		if (m_bRunning == false)
		{
			m_fDelay -= Time.deltaTime;
			if (m_fDelay > 0f) { return; }
			Begin();
		}
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed < m_fTime)
		{
			Apply(Ease(m_fElapsed / m_fTime));
			return;
		}
		Apply(1f);
		m_bRunning = false;
		m_strType = null;
		Destroy(this);
		if (m_Args.Contains("oncomplete"))
		{
			GameObject pTarget = m_Args.Contains("oncompletetarget") ? (GameObject)m_Args["oncompletetarget"] : gameObject;
			pTarget.SendMessage((string)m_Args["oncomplete"]);
		}
	}

	// Start values are read when the delay is over; a running tween of the same kind on this object stops.
	void Begin()
	{
		foreach (iTween pOther in gameObject.GetComponents<iTween>())
		{
			if (pOther != this && pOther.m_bRunning && pOther.m_strType == m_strType)
			{
				pOther.m_bRunning = false;
				pOther.m_strType = null;
				Destroy(pOther);
			}
		}
		m_bRunning = true;
		switch (m_strType)
		{
		case "move":
			m_vFrom = m_bLocal ? transform.localPosition : transform.position;
			m_vTo = GetTarget(m_vFrom);
			break;
		case "rotate":
			m_vFrom = EulerAngles(m_bLocal ? transform.localRotation : transform.rotation);
			m_vTo = GetTarget(m_vFrom);
			// iTween turns the short way round to the target angle.
			m_vTo = new Vector3(m_vFrom.x + DeltaAngle(m_vFrom.x, m_vTo.x), m_vFrom.y + DeltaAngle(m_vFrom.y, m_vTo.y), m_vFrom.z + DeltaAngle(m_vFrom.z, m_vTo.z));
			break;
		case "scale":
			m_vFrom = transform.localScale;
			m_vTo = GetTarget(m_vFrom);
			break;
		case "shake":
			m_vFrom = m_bLocal ? transform.localPosition : transform.position;
			m_vTo = m_Args.Contains("amount") ? (Vector3)m_Args["amount"] : GetTarget(Vector3.zero);
			break;
		case "color":
			// Only a Renderer is tinted (not a UI Image); GetComponents adds no placeholder one.
			Renderer[] pRenderers = gameObject.GetComponents<Renderer>();
			if (pRenderers.Length > 0)
			{
				m_pRenderer = pRenderers[0];
				m_cFrom = m_pRenderer.material.color;
				m_cTo = (Color)m_Args["color"];
			}
			break;
		}
	}

	void Apply(float f)
	{
		switch (m_strType)
		{
		case "move":
			SetPosition(m_vFrom + (m_vTo - m_vFrom) * f);
			break;
		case "rotate":
			Vector3 vAngles = m_vFrom + (m_vTo - m_vFrom) * f;
			Quaternion qRotation = Quaternion.Euler(vAngles.x, vAngles.y, vAngles.z);
			if (m_bLocal) { transform.localRotation = qRotation; } else { transform.rotation = qRotation; }
			break;
		case "scale":
			transform.localScale = m_vFrom + (m_vTo - m_vFrom) * f;
			break;
		case "shake":
			// Random offsets within amount, shrinking to nothing, so the shake ends at the start position.
			float fLeft = 1f - m_fElapsed / m_fTime;
			if (fLeft < 0f) { fLeft = 0f; }
			SetPosition(m_vFrom + new Vector3(Shake(m_vTo.x * fLeft), Shake(m_vTo.y * fLeft), Shake(m_vTo.z * fLeft)));
			break;
		case "color":
			if (m_pRenderer != null)
			{
				m_pRenderer.material.color = new Color(m_cFrom.r + (m_cTo.r - m_cFrom.r) * f, m_cFrom.g + (m_cTo.g - m_cFrom.g) * f,
					m_cFrom.b + (m_cTo.b - m_cFrom.b) * f, m_cFrom.a + (m_cTo.a - m_cFrom.a) * f);
			}
			break;
		}
	}

	void SetPosition(Vector3 vPos)
	{
		if (m_bLocal) { transform.localPosition = vPos; } else { transform.position = vPos; }
	}

	static float Shake(float fAmount)
	{
		return (float)(s_Random.NextDouble() * 2.0 - 1.0) * fAmount;
	}

	static float DeltaAngle(float fFrom, float fTo)
	{
		return ((fTo - fFrom) % 360f + 540f) % 360f - 180f;
	}

	// Euler angles (degrees, 0..360) in Unity's order, z then x then y.
	static Vector3 EulerAngles(Quaternion q)
	{
		double dSinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (q.w * q.x - q.y * q.z)));
		double dX = Math.Asin(dSinX);
		double dY = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
		double dZ = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
		return new Vector3(Degrees(dX), Degrees(dY), Degrees(dZ));
	}

	static float Degrees(double dRad)
	{
		return (float)((dRad * 180.0 / Math.PI + 360.0) % 360.0);
	}

	// Share of the way from start to end at t (0..1) for the ease type; iTween's default is easeOutExpo.
	float Ease(float t)
	{
		string strEase = m_Args.Contains("easetype") ? m_Args["easetype"].ToString() : "easeOutExpo";
		switch (strEase)
		{
		case "linear":
			return t;
		case "easeOutCirc":
			return (float)Math.Sqrt(1.0 - (t - 1.0) * (t - 1.0));
		case "spring":
			return (float)((Math.Sin(t * Math.PI * (0.2 + 2.5 * t * t * t)) * Math.Pow(1.0 - t, 2.2) + t) * (1.0 + 1.2 * (1.0 - t)));
		case "easeOutElastic":
			return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - 0.075) * 2.0 * Math.PI / 0.3) + 1.0);
		default:
			return (float)(1.0 - Math.Pow(2.0, -10.0 * t));
		}
	}
}
