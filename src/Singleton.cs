using UnityEngine;

/// <summary>
/// Instance finds the T in the scene or makes a GameObject holding it (T's Awake runs then), and
/// keeps it across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T m_Instance;

	public static T Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<T>();

				if (m_Instance == null)
				{
					GameObject pObject = new GameObject(typeof(T).Name);
					m_Instance = pObject.AddComponent<T>();
				}

				DontDestroyOnLoad(m_Instance.gameObject);
			}

			return m_Instance;
		}
	}
}
