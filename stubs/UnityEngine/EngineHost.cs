// Stand-in for the Unity engine: the player loop (life cycle, frames, coroutines, Invoke, Destroy, scene loads) and the host's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Scene table: set by the Player. Builds the named scene's root objects; false for an unknown scene.
		public static Func<string, bool> SceneBuilder;
		// Root scripts of the scenes: a null field of such a type is left null unless an ancestor holds one.
		public static HashSet<Type> RootScriptTypes = new HashSet<Type>();
		public static bool QuitRequested;

		class Timer
		{
			public MonoBehaviour pTarget;
			public string strMethod;
			public double dTime;
			public int iFrame;
		}

		class PendingDestroy
		{
			public Object pObject;
			public double dTime;
		}

		static List<GameObject> s_listObjects = new List<GameObject>();
		static List<Component> s_listComponents = new List<Component>();
		static List<Coroutine> s_listCoroutines = new List<Coroutine>();
		static List<Timer> s_listInvokes = new List<Timer>();
		static List<PendingDestroy> s_listDestroys = new List<PendingDestroy>();
		static Dictionary<string, MethodInfo> s_dicMethods = new Dictionary<string, MethodInfo>();
		static string s_strPendingScene;
		internal static double s_dTime;
		internal static int s_iFrame;

		public static IEnumerable<GameObject> SceneObjects
		{
			get { return s_listObjects.FindAll(go => !go.m_bDestroyed); }
		}

		// A new active root object that answers as a scene object does (placeholder rule, point 3).
		public static GameObject NewSceneObject(string name)
		{
			GameObject go = new GameObject(name);
			go.m_bPlaceholder = true;
			return go;
		}

		public static void LoadScene(string name)
		{
			s_strPendingScene = null;
			foreach (GameObject go in s_listObjects.ToArray())
			{
				if (!go.m_bDestroyed && !go.m_bKeep && go.transform.parent == null)
					DestroyNow(go);
			}
			if (SceneBuilder == null || !SceneBuilder(name))
				Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded.");
		}

		internal static void QueueSceneLoad(string name)
		{
			s_strPendingScene = name;
		}

		/// <summary>
		/// Scripts get only Start and Update here, besides the Awake, OnEnable, OnDisable and
		/// OnDestroy life-cycle calls; unlike Unity, LateUpdate, FixedUpdate and OnGUI are never
		/// called.
		/// </summary>
		public static void Frame()
		{
			s_iFrame++;
			if (s_strPendingScene != null)
				LoadScene(s_strPendingScene);
			Input.BeginFrame();
			Component[] arr = s_listComponents.ToArray();
			foreach (Component c in arr)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_bStarted && Runs(mb))
				{
					mb.m_bStarted = true;
					Call(mb, "Start", null);
				}
			}
			// As Unity, a behaviour enabled during the updates first updates in the next frame.
			List<MonoBehaviour> listUpdate = new List<MonoBehaviour>();
			foreach (Component c in arr)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_bStarted && Runs(mb))
					listUpdate.Add(mb);
			}
			foreach (MonoBehaviour mb in listUpdate)
			{
				if (Runs(mb))
					Call(mb, "Update", null);
			}
			foreach (Coroutine co in s_listCoroutines.ToArray())
			{
				if (co.m_bDone || co.m_iFrame == s_iFrame)
					continue;
				if (co.m_pOwner.m_bDestroyed)
					co.m_bDone = true;
				else if (Ready(co))
					Step(co);
			}
			s_listCoroutines.RemoveAll(co => co.m_bDone);
			foreach (Timer t in s_listInvokes.ToArray())
			{
				if (t.iFrame == s_iFrame || t.dTime > s_dTime + 1e-6)
					continue;
				s_listInvokes.Remove(t);
				if (!t.pTarget.m_bDestroyed)
					Call(t.pTarget, t.strMethod, null);
			}
			foreach (PendingDestroy d in s_listDestroys.ToArray())
			{
				if (d.dTime > s_dTime + 1e-6)
					continue;
				s_listDestroys.Remove(d);
				DestroyNow(d.pObject);
			}
			// Game time moves a fixed 1/30 s per frame, whatever real time the frame took; in
			// Unity the frame time follows the clock and varies from frame to frame.
			s_dTime += 1.0 / 30.0;
		}

		public static void Play(float seconds)
		{
			int iFrames = (int)Math.Ceiling(seconds * 30.0 - 1e-4);
			for (int i = 0; i < iFrames && !QuitRequested; i++)
				Frame();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_listObjects.ToArray())
			{
				if (!go.m_bDestroyed && go.transform.parent == null)
					DestroyNow(go);
			}
			s_listObjects.Clear();
			s_listComponents.Clear();
			s_listCoroutines.Clear();
			s_listInvokes.Clear();
			s_listDestroys.Clear();
			s_strPendingScene = null;
			s_dTime = 0;
			s_iFrame = 0;
			QuitRequested = false;
			Input.Clear();
			Resources.ClearCache();
			Advertisements.Advertisement.isInitialized = false;
		}

		public static void PressKey(KeyCode k)
		{
			Input.QueueKey(k);
		}

		public static void Touch(Vector3 screenPos)
		{
			Input.QueueTouch(screenPos);
		}

		// ---- objects and components ----

		internal static void Register(GameObject go)
		{
			s_listObjects.Add(go);
		}

		static bool Runs(Behaviour b)
		{
			return !b.m_bDestroyed && b.m_bAwoken && b.m_bEnabled && b.m_pGameObject.activeInHierarchy;
		}

		// Makes the component and puts it on the object, nothing more (used by AddComponent and Instantiate).
		internal static Component Attach(GameObject go, Type type)
		{
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			c.m_pGameObject = go;
			go.m_listComponents.Add(c);
			if (!go.m_bAsset)
				s_listComponents.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type, bool bFill)
		{
			if (go.m_bDestroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: cannot add " + type);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (t != null && go.FindComponent(t) == null)
						AddComponent(go, t, bFill);
				}
			}
			Component c = Attach(go, type);
			if (bFill && c is MonoBehaviour)
				Placeholders.Fill((MonoBehaviour)c);
			if (go.activeInHierarchy)
				Wake(c);
			Placeholders.WakeWaiting();
			return c;
		}

		static void Wake(Component c)
		{
			if (!c.m_bAwoken)
			{
				c.m_bAwoken = true;
				Call(c, "Awake", null);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.m_bEnabled && !b.m_bOnEnabled && !b.m_bDestroyed && b.m_pGameObject.activeInHierarchy)
			{
				b.m_bOnEnabled = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void ActiveChanged(GameObject go, bool bWas)
		{
			if (go.activeInHierarchy == bWas)
				return;
			if (bWas)
				Deactivate(go);
			else
				Activate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				if (!c.m_bDestroyed)
					Wake(c);
			}
			foreach (Transform t in go.transform.m_listChildren.ToArray())
			{
				if (go.activeInHierarchy && t.gameObject.activeInHierarchy)
					Activate(t.gameObject);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (c.m_bOnEnabled)
				{
					c.m_bOnEnabled = false;
					Call(c, "OnDisable", null);
				}
			}
			foreach (Coroutine co in s_listCoroutines)
			{
				if (co.m_pOwner.m_pGameObject == go)
					co.m_bDone = true;
			}
			foreach (Transform t in go.transform.m_listChildren.ToArray())
			{
				if (t.gameObject.m_bActiveSelf)
					Deactivate(t.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_pGameObject == null || !b.m_bAwoken || !b.m_pGameObject.activeInHierarchy)
				return;
			if (b.m_bEnabled && !b.m_bOnEnabled)
			{
				b.m_bOnEnabled = true;
				Call(b, "OnEnable", null);
			}
			else if (!b.m_bEnabled && b.m_bOnEnabled)
			{
				b.m_bOnEnabled = false;
				Call(b, "OnDisable", null);
			}
		}

		// ---- destroying ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj == null)
				return;
			PendingDestroy d = new PendingDestroy();
			d.pObject = obj;
			d.dTime = s_dTime + t;
			s_listDestroys.Add(d);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				if (go.activeInHierarchy)
					Deactivate(go);
				CallOnDestroy(go);
				Transform pParent = go.transform.m_pParent;
				if (pParent != null)
					pParent.m_listChildren.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Transform)
			{
				Console.Error.WriteLine("Destroying the transform component is not allowed.");
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c.m_bOnEnabled)
				{
					c.m_bOnEnabled = false;
					Call(c, "OnDisable", null);
				}
				if (c.m_bAwoken)
					Call(c, "OnDestroy", null);
				ForgetComponent(c);
				c.m_pGameObject.m_listComponents.Remove(c);
			}
			else
				obj.m_bDestroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (c.m_bAwoken && !c.m_bDestroyed)
					Call(c, "OnDestroy", null);
			}
			foreach (Transform t in go.transform.m_listChildren.ToArray())
				CallOnDestroy(t.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_bDestroyed = true;
			s_listObjects.Remove(go);
			foreach (Component c in go.m_listComponents)
				ForgetComponent(c);
			foreach (Transform t in go.transform.m_listChildren)
				MarkDestroyed(t.gameObject);
		}

		static void ForgetComponent(Component c)
		{
			c.m_bDestroyed = true;
			s_listComponents.Remove(c);
			s_listInvokes.RemoveAll(t => t.pTarget == (object)c);
			foreach (Coroutine co in s_listCoroutines)
			{
				if (co.m_pOwner == (object)c)
					co.m_bDone = true;
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo mi;
			if (s_dicMethods.TryGetValue(key, out mi))
				return mi;
			for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						mi = m;
						break;
					}
				}
			}
			s_dicMethods[key] = mi;
			return mi;
		}

		// Calls a script's method by name (public or private, also on base classes); false if it has none.
		internal static bool Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour))
				return false;
			MethodInfo mi = FindMethod(c.GetType(), name);
			if (mi == null)
				return false;
			try
			{
				mi.Invoke(c, mi.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			Console.Error.WriteLine(e.ToString());
		}

		internal static void SendMessage(GameObject go, string name, object value, bool bHasValue)
		{
			if (!go.activeInHierarchy)
				return;
			bool bFound = false;
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (!c.m_bDestroyed && Call(c, name, value))
					bFound = true;
			}
			if (!bFound)
				Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			Timer t = new Timer();
			t.pTarget = mb;
			t.strMethod = name;
			t.dTime = s_dTime + time;
			t.iFrame = s_iFrame;
			s_listInvokes.Add(t);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!mb.m_pGameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_pOwner = mb;
			co.m_stackRoutine.Push(routine);
			s_listCoroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_pWaitFor;
			if (w == null)
				return true;
			if (w is WaitForSeconds)
				return s_dTime + 1e-6 >= co.m_dResumeTime;
			if (w is Coroutine)
				return ((Coroutine)w).m_bDone;
			if (w is CustomYieldInstruction)
				return !((CustomYieldInstruction)w).keepWaiting;
			PropertyInfo pi = w.GetType().GetProperty("isDone");
			if (pi != null && pi.PropertyType == typeof(bool))
				return (bool)pi.GetValue(w);
			return true;
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Step(Coroutine co)
		{
			co.m_iFrame = s_iFrame;
			co.m_pWaitFor = null;
			while (co.m_stackRoutine.Count > 0)
			{
				if (co.m_bDone || co.m_pOwner.m_bDestroyed)
					break;
				IEnumerator e = co.m_stackRoutine.Peek();
				bool bMore;
				try
				{
					bMore = e.MoveNext();
				}
				catch (Exception ex)
				{
					LogException(ex);
					break;
				}
				if (!bMore)
				{
					co.m_stackRoutine.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction))
				{
					co.m_stackRoutine.Push((IEnumerator)y);
					continue;
				}
				co.m_pWaitFor = y;
				if (y is WaitForSeconds)
					co.m_dResumeTime = s_dTime + ((WaitForSeconds)y).m_fSeconds;
				return;
			}
			co.m_bDone = true;
		}
	}
}
