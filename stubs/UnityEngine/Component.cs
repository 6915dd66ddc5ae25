// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and the coroutine yield types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_pGameObject;
		internal bool m_bAwoken;
		internal bool m_bStarted;
		internal bool m_bOnEnabled;

		public GameObject gameObject { get { return m_pGameObject; } }
		public Transform transform { get { return m_pGameObject != null ? m_pGameObject.transform : null; } }
		public string tag { get { return m_pGameObject.tag; } set { m_pGameObject.tag = value; } }
		public override string name { get { return m_pGameObject != null ? m_pGameObject.name : base.name; } set { if (m_pGameObject != null) m_pGameObject.name = value; else base.name = value; } }

		public T GetComponent<T>() { return m_pGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_pGameObject.GetComponent(type); }
		public void SendMessage(string methodName) { m_pGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_pGameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine);
		}

		/// <summary>
		/// Unity logs an error when the named method can't be called; here EngineHost.Call finds no
		/// such method and the call is dropped without a message.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_pOwner;
		internal Stack<IEnumerator> m_stackRoutine = new Stack<IEnumerator>();
		internal object m_pWaitFor;
		internal double m_dResumeTime;
		internal int m_iFrame;
		internal bool m_bDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	// Unity's WWW is one: the coroutine waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
