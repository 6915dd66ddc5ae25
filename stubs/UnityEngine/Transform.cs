// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local and world placement).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_pParent;
		internal List<Transform> m_listChildren = new List<Transform>();
		internal Vector3 m_vLocalPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion m_qLocalRotation = new Quaternion(0f, 0f, 0f, 1f);
		internal Vector3 m_vLocalScale = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }

		internal Vector3 lossyScale
		{
			// The scales are multiplied axis by axis with no regard to rotation, unlike Unity,
			// whose lossyScale takes a rotated parent into account.
			get { return m_pParent == null ? m_vLocalScale : Mul(m_pParent.lossyScale, m_vLocalScale); }
		}

		public Vector3 position
		{
			get
			{
				if (m_pParent == null)
					return m_vLocalPosition;
				return Add(m_pParent.position, Rotate(m_pParent.rotation, Mul(m_pParent.lossyScale, m_vLocalPosition)));
			}
			set
			{
				if (m_pParent == null)
				{
					m_vLocalPosition = value;
					return;
				}
				Vector3 v = Rotate(Inverse(m_pParent.rotation), Sub(value, m_pParent.position));
				m_vLocalPosition = Div(v, m_pParent.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return m_pParent == null ? m_qLocalRotation : Mul(m_pParent.rotation, m_qLocalRotation); }
			set { m_qLocalRotation = m_pParent == null ? value : Mul(Inverse(m_pParent.rotation), value); }
		}

		public Vector3 right { get { return Rotate(rotation, new Vector3(1f, 0f, 0f)); } }

		public Transform parent
		{
			get { return m_pParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_pParent)
				return;
			GameObject go = gameObject;
			bool bWas = go.activeInHierarchy;
			Vector3 vPos = position;
			Quaternion qRot = rotation;
			Vector3 vScale = lossyScale;
			if (m_pParent != null)
				m_pParent.m_listChildren.Remove(this);
			m_pParent = p;
			if (p != null)
				p.m_listChildren.Add(this);
			if (worldPositionStays)
			{
				position = vPos;
				rotation = qRot;
				m_vLocalScale = p == null ? vScale : Div(vScale, p.lossyScale);
			}
			EngineHost.ActiveChanged(go, bWas);
		}

		public int childCount { get { return m_listChildren.Count; } }

		public Transform GetChild(int index)
		{
			// On a placeholder object, an index past the end first makes blank children named
			// Child0, Child1 and so on up to it, unlike Unity, which throws for any index out of
			// range; a negative index still throws.
			if (index >= m_listChildren.Count && index >= 0 && gameObject.m_bPlaceholder)
			{
				while (m_listChildren.Count <= index)
					Placeholders.NewChild(gameObject, "Child" + m_listChildren.Count);
			}
			if (index < 0 || index >= m_listChildren.Count)
				throw new UnityException("Transform child out of bounds");
			return m_listChildren[index];
		}

		internal Transform FindExisting(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_listChildren)
				{
					if (!c.m_bDestroyed && c.name == part)
					{
						found = c;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public Transform Find(string name)
		{
			Transform t = FindExisting(name);
			// Under a placeholder object a missing path is built, part by part, from new blank
			// children, so Find never gives null there, unlike Unity, which returns null for a
			// child it cannot find.
			if (t != null || !gameObject.m_bPlaceholder)
				return t;
			t = this;
			foreach (string part in name.Split('/'))
				t = t.FindExisting(part) ?? Placeholders.NewChild(t.gameObject, part).transform;
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = AngleAxis(angle, axis);
			position = Add(point, Rotate(q, Sub(position, point)));
			rotation = Mul(q, rotation);
		}

		// Plain vector and quaternion arithmetic on the fields, so this file needs no operators.
		static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float SafeDiv(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(SafeDiv(a.x, b.x), SafeDiv(a.y, b.y), SafeDiv(a.z, b.z)); }

		static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f)
				return new Quaternion(0f, 0f, 0f, 1f);
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			Quaternion r = Mul(Mul(q, new Quaternion(v.x, v.y, v.z, 0f)), Inverse(q));
			return new Vector3(r.x, r.y, r.z);
		}

		static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (len == 0f)
				return new Quaternion(0f, 0f, 0f, 1f);
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half) / len;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}
	}

	// Every object here has a RectTransform: anchoredPosition is the local x and y.
	public class RectTransform : Transform
	{
		internal Vector2 m_vSizeDelta = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_vLocalPosition.x, m_vLocalPosition.y); }
			set { m_vLocalPosition = new Vector3(value.x, value.y, m_vLocalPosition.z); }
		}

		public Vector2 sizeDelta { get { return m_vSizeDelta; } set { m_vSizeDelta = value; } }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
