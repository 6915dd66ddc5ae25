// Stand-in for the Unity engine: Mathf, float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Min(params float[] values)
		{
			if (values.Length == 0)
				return 0f;
			float fMin = values[0];
			for (int i = 1; i < values.Length; i++)
				if (values[i] < fMin)
					fMin = values[i];
			return fMin;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}

		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		// The angle of the point (x, y) from the x axis, in radians, -PI..PI.
		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		// Goes from 0 up to length and back down as t grows.
		public static float PingPong(float t, float length)
		{
			float fRepeat = t - (float)Math.Floor(t / (length * 2f)) * length * 2f;
			return length - Math.Abs(fRepeat - length);
		}
	}
}
