// Stand-in for the Unity engine: Input, fed by the host (EngineHost.PressKey and Touch), and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Home = 278,
	}

	public static class Input
	{
		static List<KeyCode> s_listQueued = new List<KeyCode>();
		static List<KeyCode> s_listDown = new List<KeyCode>();
		static List<KeyCode> s_listUp = new List<KeyCode>();
		static bool s_bTouchQueued;
		static Vector3 s_vTouchPos;
		static bool s_bMouseDown;
		static bool s_bMouseUp;
		static bool s_bMouseHeld;
		static Vector3 s_vMousePos;

		public static Vector3 mousePosition { get { return s_vMousePos; } }

		// A key pressed by the host is down for one frame and released the next.
		public static bool GetKeyDown(KeyCode key) { return s_listDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_listUp.Contains(key); }

		/// <summary>
		/// Only button 0 reports, from host touches, and a touch is held for one frame alone; a
		/// Unity button stays held across frames until it is released.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_bMouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && s_bMouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_bMouseUp; }

		internal static void QueueKey(KeyCode k)
		{
			s_listQueued.Add(k);
		}

		internal static void QueueTouch(Vector3 pos)
		{
			s_bTouchQueued = true;
			s_vTouchPos = pos;
		}

		internal static void BeginFrame()
		{
			s_listUp = s_listDown;
			s_listDown = s_listQueued;
			s_listQueued = new List<KeyCode>();
			s_bMouseUp = s_bMouseHeld;
			s_bMouseDown = s_bTouchQueued;
			s_bMouseHeld = s_bTouchQueued;
			if (s_bTouchQueued)
				s_vMousePos = s_vTouchPos;
			s_bTouchQueued = false;
		}

		internal static void Clear()
		{
			s_listQueued.Clear();
			s_listDown.Clear();
			s_listUp.Clear();
			s_bTouchQueued = s_bMouseDown = s_bMouseUp = s_bMouseHeld = false;
			s_vMousePos = new Vector3(0f, 0f, 0f);
		}
	}
}
