// Stand-in for the Unity engine: Quaternion, a rotation.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees about each axis, applied as Unity does: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float fDegrees)
		{
			double dHalf = fDegrees * Math.PI / 360.0;
			float s = (float)Math.Sin(dHalf);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(dHalf));
		}

		// Spherical blend along the shorter arc; t is clamped to 0..1.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float fDot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (fDot < 0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				fDot = -fDot;
			}
			float fA = 1f - t;
			float fB = t;
			if (fDot < 0.9995f)
			{
				double dAngle = Math.Acos(fDot);
				double dSin = Math.Sin(dAngle);
				fA = (float)(Math.Sin((1.0 - t) * dAngle) / dSin);
				fB = (float)(Math.Sin(t * dAngle) / dSin);
			}
			Quaternion q = new Quaternion(a.x * fA + b.x * fB, a.y * fA + b.y * fB, a.z * fA + b.z * fB, a.w * fA + b.w * fB);
			float fLen = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / fLen, q.y / fLen, q.z / fLen, q.w / fLen);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates the point v.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + q.y * tz - q.z * ty,
				v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}
}
