using System;
using UnityEngine;

public static class CommonClass
{
	/// <summary>
	/// Destroys the children at once, so the parent's child indices are free in the same frame.
	/// </summary>
	public static void DeleteAllChildren(Transform pParent)
	{
		for (int i = pParent.childCount - 1; i >= 0; --i)
		{
			GameObject.DestroyImmediate(pParent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Below 1000 the number itself; above, the number in the largest unit it reaches with one
	/// decimal cut off, e.g. 12345 gives "12.3" and the Unit table's first name. Row i of the
	/// Unit table names 1000 to the power i+1.
	/// </summary>
	public static string MyPriceToString(ulong uiPrice)
	{
		int iUnit = -1;
		double dValue = uiPrice;

		while (dValue >= 1000.0 && iUnit + 1 < UnitTable.GetDataSize())
		{
			dValue /= 1000.0;
			iUnit++;
		}

		if (iUnit < 0)
			return uiPrice.ToString();

		return (Math.Floor(dValue * 10.0) / 10.0).ToString("0.#") + UnitTable.GetDataID(iUnit);
	}

	/// <summary>
	/// Seconds as "hh:mm:ss"; a negative time shows as zero.
	/// </summary>
	public static string ToTimeString(double dSeconds)
	{
		long lSeconds = (long)dSeconds;
		if (lSeconds < 0)
			lSeconds = 0;

		return string.Format("{0:00}:{1:00}:{2:00}", lSeconds / 3600, (lSeconds / 60) % 60, lSeconds % 60);
	}

	// The eases run from start (t = 0) to end (t = 1); t is held to that range.
	public static float easeInOutQuad(float start, float end, float t)
	{
		t = Mathf.Clamp01(t) * 2.0f;
		end -= start;
		if (t < 1.0f)
			return end * 0.5f * t * t + start;
		t--;
		return -end * 0.5f * (t * (t - 2.0f) - 1.0f) + start;
	}

	public static float easeOutCirc(float start, float end, float t)
	{
		t = Mathf.Clamp01(t) - 1.0f;
		end -= start;
		return end * Mathf.Sqrt(1.0f - t * t) + start;
	}

	public static float easeOutCubic(float start, float end, float t)
	{
		t = Mathf.Clamp01(t) - 1.0f;
		end -= start;
		return end * (t * t * t + 1.0f) + start;
	}
}
