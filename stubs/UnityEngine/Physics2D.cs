// Stand-in for the Unity engine: Physics2D point queries and the colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D[] hits = OverlapPointAll(point);
			return hits.Length > 0 ? hits[0] : null;
		}

		// The enabled colliders of active objects that cover the point, by increasing z.
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_listComponents)
				{
					Collider2D col = c as Collider2D;
					if (col != null && !col.m_bDestroyed && col.enabled && col.Covers(point))
						hits.Add(col);
				}
			}
			return hits.OrderBy(col => col.transform.position.z).ToArray();
		}
	}

	public class Collider : Component
	{
	}

	public abstract class Collider2D : Behaviour
	{
		internal abstract bool Covers(Vector2 p);
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 m_vSize = new Vector2(1f, 1f);

		public Vector2 size { get { return m_vSize; } set { m_vSize = value; } }

		/// <summary>
		/// The box stays lined up with the world axes: the object's rotation and any collider
		/// offset are ignored, unlike Unity, where a BoxCollider2D turns with its object.
		/// </summary>
		internal override bool Covers(Vector2 p)
		{
			Vector3 c = transform.position;
			Vector3 s = transform.lossyScale;
			return Math.Abs(p.x - c.x) <= m_vSize.x * Math.Abs(s.x) / 2f && Math.Abs(p.y - c.y) <= m_vSize.y * Math.Abs(s.y) / 2f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		float m_fRadius = 0.5f;

		internal override bool Covers(Vector2 p)
		{
			Vector3 c = transform.position;
			Vector3 s = transform.lossyScale;
			float r = m_fRadius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			float dx = p.x - c.x;
			float dy = p.y - c.y;
			return dx * dx + dy * dy <= r * r;
		}
	}
}
