// Stand-in for the Unity engine: Camera (screen and world are one to one) and Ray.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The enabled camera tagged MainCamera; a scene without one gets one.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.SceneObjects)
				{
					Camera c = go.FindComponent(typeof(Camera)) as Camera;
					if (c != null && go.tag == "MainCamera" && c.enabled && go.activeInHierarchy)
						return c;
				}
				GameObject pCamera = new GameObject("Main Camera");
				pCamera.tag = "MainCamera";
				return pCamera.AddComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(pos, new Vector3(0f, 0f, 1f));
		}
	}

	public struct Ray
	{
		Vector3 m_vOrigin;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_vOrigin = origin;
		}

		public Vector3 origin { get { return m_vOrigin; } }
	}
}
