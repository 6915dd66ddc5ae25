// Stand-in for the Unity engine: what the missing scene and prefab files would hold (DESIGN.md, the placeholder rule).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Fills a component's null serialized fields of GameObject, component or blank-asset type,
	/// walking its class chain up to MonoBehaviour. Null arrays and lists become empty. Each null
	/// field or entry gets a blank asset, a new child object, or the first matching component on
	/// the owner or an ancestor, else that component added on a new child. Those added children
	/// stay waiting until the outermost Fill ends, when WakeWaiting wakes them.
	/// </summary>
	internal static class Placeholders
	{
		const int MaxDepth = 6;		// nesting of components made for fields; ends types whose fields need each other
		static int s_iDepth;
		static List<GameObject> s_listWaiting = new List<GameObject>();

		internal static GameObject NewChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_bAsset);
			go.m_bPlaceholder = true;
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		// Unity's serialization: public or [SerializeField], not static, const, readonly or [NonSerialized].
		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool IsBlankAsset(Type t)
		{
			return t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(AnimationClip) || t == typeof(Texture2D) || t == typeof(Material);
		}

		static bool IsFillable(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || IsBlankAsset(t);
		}

		// Fills the serialized reference fields a new component left null, before its Awake.
		internal static void Fill(MonoBehaviour c)
		{
			s_iDepth++;
			try
			{
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), false))
							continue;
						Type ft = f.FieldType;
						object v = f.GetValue(c);
						if (ft.IsArray && ft.GetArrayRank() == 1 && IsFillable(ft.GetElementType()))
						{
							Array a = (Array)v;
							if (a == null)
								f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
							else
							{
								for (int i = 0; i < a.Length; i++)
								{
									if ((a.GetValue(i) as Object) == null)
										a.SetValue(Make(c, ft.GetElementType(), f.Name + i), i);
								}
							}
						}
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsFillable(ft.GetGenericArguments()[0]))
						{
							IList list = (IList)v;
							if (list == null)
								f.SetValue(c, Activator.CreateInstance(ft));
							else
							{
								for (int i = 0; i < list.Count; i++)
								{
									if ((list[i] as Object) == null)
										list[i] = Make(c, ft.GetGenericArguments()[0], f.Name + i);
								}
							}
						}
						else if (IsFillable(ft) && (v as Object) == null)
							f.SetValue(c, Make(c, ft, f.Name));
					}
				}
			}
			finally
			{
				s_iDepth--;
			}
		}

		static Object Make(Component owner, Type t, string name)
		{
			if (IsBlankAsset(t))
				return Resources.Blank(t, name);
			if (t == typeof(GameObject))
				return NewChild(owner.gameObject, name);
			if (typeof(Transform).IsAssignableFrom(t))
				return NewChild(owner.gameObject, name).transform;
			if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
				return null;
			for (Transform p = owner.transform; p != null; p = p.parent)
			{
				Component found = p.gameObject.FindComponent(t);
				if (found != null)
					return found;
			}
			if (!CanAdd(t) || (EngineHost.RootScriptTypes != null && EngineHost.RootScriptTypes.Contains(t)) || s_iDepth >= MaxDepth)
				return null;
			GameObject child = NewChild(owner.gameObject, name);
			child.m_bWaiting = true;
			s_listWaiting.Add(child);
			return child.AddComponent(t);
		}

		// A concrete component type a scene could hold.
		internal static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && !typeof(Transform).IsAssignableFrom(t);
		}

		// After the outermost fill: the objects made for component fields wake (Awake, OnEnable) once every field is set.
		internal static void WakeWaiting()
		{
			while (s_iDepth == 0 && s_listWaiting.Count > 0)
			{
				List<GameObject> list = s_listWaiting;
				s_listWaiting = new List<GameObject>();
				foreach (GameObject go in list)
				{
					if (go.m_bDestroyed)
						continue;
					go.m_bWaiting = false;
					EngineHost.ActiveChanged(go, false);
				}
			}
		}
	}
}
