// Stand-in for NGUI: TweenPosition (UITweener played once forward, linear) and NGUITools.DestroyChildren.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public float delay = 0f;

	bool m_bStarted;
	float m_fStartTime;
	float m_fFactor;

	// While enabled, waits delay from its first update, then moves the local position from "from" to "to"
	// over duration and disables itself at the end.
	void Update()
	{
		if (m_bStarted == false)
		{
			m_bStarted = true;
			m_fStartTime = Time.time + delay;
		}
		if (Time.time < m_fStartTime) { return; }
		m_fFactor += (duration > 0f) ? Time.deltaTime / duration : 1f;
		if (m_fFactor >= 1f)
		{
			m_fFactor = 1f;
			enabled = false;
		}
		Sample(m_fFactor);
	}

	public void ResetToBeginning()
	{
		m_bStarted = false;
		m_fFactor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		enabled = true;
		Update();
	}

	void Sample(float f)
	{
		transform.localPosition = from * (1f - f) + to * f;
	}
}

public static class NGUITools
{
	// Detaches each child at once and destroys it at the end of the frame, as NGUI does in play mode.
	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0)
		{
			Transform pChild = t.GetChild(0);
			pChild.parent = null;
			Object.Destroy(pChild.gameObject);
		}
	}
}
