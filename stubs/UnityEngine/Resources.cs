// Stand-in for the Unity engine: Resources (text tables from files, blank art/sound/prefab placeholders) and the asset types.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();
		static readonly string[] TextExtensions = { ".csv", ".txt", ".json" };

		// The Resources folder next to the running program, else the one named by GAME_RESOURCES_PATH.
		internal static string Root
		{
			get
			{
				string strDir = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(strDir))
					return strDir;
				string strEnv = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
				return string.IsNullOrEmpty(strEnv) ? strDir : strEnv;
			}
		}

		static string LastPart(string path)
		{
			string[] parts = path.Split('/');
			return parts[parts.Length - 1];
		}

		internal static Object Blank(Type type, string name)
		{
			Object o;
			if (type == typeof(GameObject))
			{
				GameObject go = new GameObject(name, true);
				go.m_bPlaceholder = true;
				o = go;
			}
			else
				o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		static Object LoadAsset(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (s_dicCache.TryGetValue(key, out o) && o != null)
				return o;
			if (type == typeof(TextAsset))
			{
				o = null;
				foreach (string ext in TextExtensions)
				{
					string strFile = Path.Combine(Root, path + ext);
					if (File.Exists(strFile))
					{
						o = new TextAsset(File.ReadAllBytes(strFile));
						o.name = LastPart(path);
						break;
					}
				}
			}
			else
				o = Blank(type, LastPart(path));
			if (o != null)
				s_dicCache[key] = o;
			return o;
		}

		/// <summary>
		/// Sprites, textures, clips and prefabs come back as blank placeholders even when no file
		/// exists, unlike Unity, whose Load gives null for a path it cannot find; only a missing
		/// text table gives null here.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Sprite) || typeof(T) == typeof(Texture2D) || typeof(T) == typeof(AudioClip) || typeof(T) == typeof(GameObject))
				return (T)LoadAsset(path, typeof(T));
			return Load(path) as T;
		}

		// The type comes from the blank placeholder file at that path.
		public static Object Load(string path)
		{
			string strBase = Path.Combine(Root, path);
			if (File.Exists(strBase + ".prefab"))
				return LoadAsset(path, typeof(GameObject));
			if (File.Exists(strBase + ".wav"))
				return LoadAsset(path, typeof(AudioClip));
			if (File.Exists(strBase + ".png"))
				return LoadAsset(path, typeof(Texture2D));
			return null;
		}

		// One asset per file in the folder Resources/<path>/, named after the file.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string strDir = Path.Combine(Root, path);
			if (!Directory.Exists(strDir))
				return list.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(strDir));
			files.Sort(StringComparer.Ordinal);
			foreach (string strFile in files)
			{
				if (strFile.EndsWith(".meta"))
					continue;
				T o = LoadAsset(path + "/" + Path.GetFileNameWithoutExtension(strFile), typeof(T)) as T;
				if (o != null)
					list.Add(o);
			}
			return list.ToArray();
		}

		// Nothing unused is held: every asset is an ordinary .NET object.
		public static void UnloadUnusedAssets()
		{
		}

		internal static void ClearCache()
		{
			s_dicCache.Clear();
		}
	}

	public class TextAsset : Object
	{
		byte[] m_bytes;

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public byte[] bytes { get { return m_bytes; } }

		public string text
		{
			get { return new StreamReader(new MemoryStream(m_bytes), System.Text.Encoding.UTF8, true).ReadToEnd(); }
		}
	}

	public class Sprite : Object
	{
		internal Sprite()
		{
		}
	}

	public class Texture2D : Object
	{
		internal Texture2D()
		{
		}
	}

	public class AudioClip : Object
	{
		internal float m_fLength = 1f;

		internal AudioClip()
		{
		}

		/// <summary>
		/// The length is fixed at one second, unlike Unity, where it is the clip's real duration.
		/// </summary>
		public float length { get { return m_fLength; } }
		public bool isReadyToPlay { get { return true; } }
	}

	public class AnimationClip : Object
	{
		internal float m_fLength = 1f;

		internal AnimationClip()
		{
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> m_dicValues = new Dictionary<string, object>();

		internal Material()
		{
		}

		public Color color
		{
			get { object c; return m_dicValues.TryGetValue("_Color", out c) ? (Color)c : new Color(1f, 1f, 1f, 1f); }
			set { m_dicValues["_Color"] = value; }
		}

		public void SetFloat(string name, float value)
		{
			m_dicValues[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_dicValues[name] = value;
		}
	}

	public class Renderer : Component
	{
		Material m_pMaterial;

		public Material material
		{
			get
			{
				// The copy is named after the game object, unlike Unity, where the instance is
				// named after the material it copies.
				if (m_pMaterial == null)
					m_pMaterial = (Material)Resources.Blank(typeof(Material), gameObject.name + " (Instance)");
				return m_pMaterial;
			}
		}
	}
}
