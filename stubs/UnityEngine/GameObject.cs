// Stand-in for the Unity engine: GameObject (components, active state, Find, AddComponent).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_listComponents = new List<Component>();
		internal RectTransform m_pTransform;
		internal bool m_bActiveSelf = true;
		internal bool m_bPlaceholder;	// made by the placeholder rule (or a blank prefab, or a clone of one)
		internal bool m_bAsset;			// a prefab asset: not in the scene
		internal bool m_bKeep;			// DontDestroyOnLoad
		internal bool m_bWaiting;		// made by the placeholder rule, inactive until the fields of its tree are filled
		string m_strTag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool bAsset)
		{
			this.name = name;
			m_bAsset = bAsset;
			// Every object's transform is a RectTransform, so GetComponent<RectTransform>() finds
			// one on any object; a plain Unity GameObject has a Transform, and that call gives
			// null.
			m_pTransform = new RectTransform();
			m_pTransform.m_pGameObject = this;
			m_listComponents.Add(m_pTransform);
			if (!bAsset)
				EngineHost.Register(this);
		}

		public Transform transform { get { return m_pTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken; Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return m_strTag; } set { m_strTag = value; } }
		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_bAsset || m_bDestroyed || !m_bActiveSelf || m_bWaiting)
					return false;
				Transform pParent = m_pTransform.m_pParent;
				return pParent == null || pParent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value)
				return;
			bool bWas = activeInHierarchy;
			m_bActiveSelf = value;
			EngineHost.ActiveChanged(this, bWas);
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_listComponents)
			{
				if (!c.m_bDestroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// Unity's GetComponent never adds a component; here a placeholder object may get the
			// missing one added.
			if (c == null && m_bPlaceholder && Placeholders.CanAdd(type))
				c = AddComponent(type);
			return c;
		}

		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c is T ? (T)c : default(T);
		}

		// The Player and the iTween stand-in list components with it: it adds no placeholder ones.
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_listComponents)
			{
				if (!c.m_bDestroyed && c is T)
					list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return EngineHost.AddComponent(this, type, true);
		}

		public void SendMessage(string methodName)
		{
			EngineHost.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineHost.SendMessage(this, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy)
					continue;
				if (parts.Length == 1)
					return go;
				if (go.transform.parent != null)
					continue;
				Transform t = go.m_pTransform.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}
}
