// Stand-in for the Unity engine: Vector3, a point or direction in 3D space.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float fLen = magnitude;
				return fLen > 1E-05f ? this / fLen : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// Turns a towards b by the angle between them and blends their lengths; t is clamped to 0..1.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float fLenA = a.magnitude;
			float fLenB = b.magnitude;
			if (fLenA < 1E-05f || fLenB < 1E-05f)
				return a + (b - a) * t;
			Vector3 vA = a / fLenA;
			Vector3 vB = b / fLenB;
			float fDot = Math.Clamp(vA.x * vB.x + vA.y * vB.y + vA.z * vB.z, -1f, 1f);
			float fAngle = (float)Math.Acos(fDot) * t;
			Vector3 vOrtho = vB - vA * fDot;
			if (vOrtho.magnitude < 1E-05f)
				return (vA + (vB - vA) * t).normalized * (fLenA + (fLenB - fLenA) * t);
			Vector3 vDir = vA * (float)Math.Cos(fAngle) + vOrtho.normalized * (float)Math.Sin(fAngle);
			return vDir * (fLenA + (fLenB - fLenA) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}
}
