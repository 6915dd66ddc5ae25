// Stand-in for the Unity engine: Object, the base of every engine object (fake null, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;
		string m_strName = "";

		public virtual string name { get { return m_strName; } set { m_strName = value; } }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bANull = IsNull(a);
			bool bBNull = IsNull(b);
			if (bANull || bBNull)
				return bANull && bBNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object CloneShallow()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineHost.DestroyNow(obj);
		}

		// The first component of that type on an active scene object.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_listComponents)
				{
					if (!c.m_bDestroyed && c is T)
						return (T)(Object)c;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject pObject = target as GameObject;
			if (target is Component)
				pObject = ((Component)target).gameObject;
			if (IsNull(pObject))
				return;
			if (pObject.transform.parent != null)
			{
				Console.Error.WriteLine("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			pObject.m_bKeep = true;
		}
	}

	// Instantiate: a deep copy of a GameObject with its children and components, as Unity makes it.
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (original is Component)
				src = ((Component)original).gameObject;
			if (src == null)
			{
				// Other objects are copied field by field, so the arrays and lists they hold stay
				// shared with the original; Unity's Instantiate copies their serialized data
				// instead.
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Build(src, null, map);
			Transform st = src.transform;
			root.m_pTransform.m_vLocalPosition = st.position;
			root.m_pTransform.m_qLocalRotation = st.rotation;
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			root.SetActive(src.m_bActiveSelf);
			return map[original];
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(parent == null ? src.name + "(Clone)" : src.name, false);
			dst.tag = src.tag;
			dst.m_bPlaceholder = src.m_bPlaceholder;
			dst.m_bActiveSelf = parent == null ? false : src.m_bActiveSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			RectTransform s = src.m_pTransform;
			RectTransform d = dst.m_pTransform;
			d.m_vLocalPosition = s.m_vLocalPosition;
			d.m_qLocalRotation = s.m_qLocalRotation;
			d.m_vLocalScale = s.m_vLocalScale;
			d.m_vSizeDelta = s.m_vSizeDelta;
			if (parent != null)
			{
				d.m_pParent = parent;
				parent.m_listChildren.Add(d);
			}
			foreach (Component c in src.m_listComponents)
			{
				if (c is Transform || c.m_bDestroyed)
					continue;
				Component n = EngineHost.Attach(dst, c.GetType());
				if (c is Behaviour)
					((Behaviour)n).m_bEnabled = ((Behaviour)c).m_bEnabled;
				map[c] = n;
			}
			foreach (Transform t in src.transform.m_listChildren)
			{
				if (!t.m_bDestroyed)
					Build(t.gameObject, d, map);
			}
			return dst;
		}

		// Game scripts: their serialized fields (as Unity copies them); engine components: all their state.
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool bScript = t.Assembly != engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (bScript && !Placeholders.IsSerialized(f))
						continue;
					object v;
					if (CopyValue(f.GetValue(src), map, 0, out v))
						f.SetValue(dst, v);
				}
			}
		}

		// False: Unity does not copy such a value (delegates, plain .NET objects); the copy keeps its own.
		static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = v;
			if (v == null || v is string)
				return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				if (map.TryGetValue(o, out m))
					copy = m;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsValueType)
				return true;
			if (v is Delegate || depth > 10)
				return false;
			if (vt.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!CopyValue(a.GetValue(i), map, depth + 1, out e))
						return false;
					na.SetValue(e, i);
				}
				copy = na;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v)
				{
					object e;
					if (!CopyValue(item, map, depth + 1, out e))
						return false;
					nl.Add(e);
				}
				copy = nl;
				return true;
			}
			if (!vt.IsDefined(typeof(SerializableAttribute), false) || vt.Assembly == typeof(object).Assembly)
				return false;
			object n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
			for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object fv;
					if (CopyValue(f.GetValue(v), map, depth + 1, out fv))
						f.SetValue(n, fv);
				}
			}
			copy = n;
			return true;
		}
	}
}
