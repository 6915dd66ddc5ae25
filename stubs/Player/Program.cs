// Stand-in for the Unity player: the host program that loads the first scene, plays frames and reads typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static void Main()
	{
		SceneTable.Install();
		EngineHost.LoadScene(SceneTable.FirstScene);
		EngineHost.Frame();

		string strLine;
		while (!EngineHost.QuitRequested && (strLine = Console.ReadLine()) != null)
		{
			if (strLine.Trim() == "quit")
				break;
			string strError = Command(strLine);
			if (strError != null)
				Console.WriteLine("? " + strError);
		}
	}

	// Does one typed command and plays at least one frame after it; returns what stopped it, or null.
	public static string Command(string strLine)
	{
		string[] parts = strLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return null;
		string strError = Run(parts[0], parts.Length > 1 ? parts[1].Trim() : "");
		// tap, key, wait and drag play their own frames.
		if (strError != null || (parts[0] != "wait" && parts[0] != "tap" && parts[0] != "key" && parts[0] != "drag"))
			EngineHost.Frame();
		return strError;
	}

	// Does one command; returns what stopped it, or null.
	static string Run(string strCommand, string strRest)
	{
		switch (strCommand)
		{
		case "call":
			return Call(strRest);
		case "click":
			return Click(strRest);
		case "tap":
			GameObject pTarget = FindObject(strRest);
			if (pTarget == null)
				return "no object or text " + strRest;
			EngineHost.Touch(pTarget.transform.position);
			EngineHost.Frame();
			EngineHost.Frame();
			return null;
		case "key":
			KeyCode eKey;
			if (!Enum.TryParse(strRest, out eKey))
				return "no key " + strRest;
			EngineHost.PressKey(eKey);
			EngineHost.Frame();
			EngineHost.Frame();
			return null;
		case "wait":
			float fSeconds;
			if (!float.TryParse(strRest, NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds))
				return "not a number of seconds: " + strRest;
			EngineHost.Play(fSeconds);
			return null;
		case "show":
			Console.Write(Show());
			return null;
		case "drag":
			return Drag(strRest);
		}
		return "no command " + strCommand;
	}

	static GameObject[] ActiveObjects()
	{
		return EngineHost.SceneObjects.Where(go => go.activeInHierarchy).ToArray();
	}

	// The active object of that name, else the one whose Text shows that text; "A/B/name" also asks for ancestors named A, then B.
	static GameObject FindObject(string strPath)
	{
		string[] parts = strPath.Split('/');
		string strName = parts[parts.Length - 1];
		GameObject[] objects = ActiveObjects().Where(go => HasAncestors(go, parts)).ToArray();
		return objects.FirstOrDefault(go => go.name == strName)
			?? objects.FirstOrDefault(go => go.GetComponents<Text>().Any(t => t.text.Trim() == strName));
	}

	static bool HasAncestors(GameObject go, string[] parts)
	{
		int i = parts.Length - 2;
		for (Transform t = go.transform.parent; t != null && i >= 0; t = t.parent)
		{
			if (t.name == parts[i])
				i--;
		}
		return i < 0;
	}

	static string PathOf(GameObject go)
	{
		string strPath = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			strPath = t.name + "/" + strPath;
		return strPath;
	}

	// call <Component>[@<object>] <Method> [arg]
	static string Call(string strRest)
	{
		string[] parts = strRest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length < 2)
			return "call <Component>[@<object>] <Method> [arg]";
		string[] target = parts[0].Split('@', 2);
		Type type = typeof(GameController).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
			.FirstOrDefault(t => t.Name == target[0] && typeof(Component).IsAssignableFrom(t));
		if (type == null)
			return "no component type " + target[0];
		Component pComponent = ActiveObjects().Where(go => target.Length == 1 || go.name == target[1])
			.SelectMany(go => go.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c));
		// Else the one on the object showing that text (or "A/B/name"), or on its nearest ancestor: a row of a list.
		if (pComponent == null && target.Length == 2)
		{
			GameObject pObject = FindObject(target[1]);
			for (Transform t = pObject != null ? pObject.transform : null; t != null && pComponent == null; t = t.parent)
				pComponent = t.gameObject.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
		}
		if (pComponent == null)
			return "no active " + parts[0];
		if (Covered(pComponent.gameObject))
			return "the update popup covers the screen";

		int iArgs = parts.Length > 2 ? 1 : 0;
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Count(p => !p.IsOptional) <= iArgs && m.GetParameters().Length >= iArgs);
		if (method == null)
			return "no method " + type.Name + "." + parts[1] + " with " + iArgs + " argument(s)";
		ParameterInfo[] parameters = method.GetParameters();
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++)
			args[i] = Type.Missing;
		if (iArgs == 1)
		{
			try
			{
				args[0] = Convert.ChangeType(parts[2], parameters[0].ParameterType, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return "not a " + parameters[0].ParameterType.Name + ": " + parts[2];
			}
		}
		try
		{
			method.Invoke(pComponent, args);
		}
		catch (TargetInvocationException e)
		{
			Console.Error.WriteLine(e.InnerException);
		}
		return null;
	}

	// drag <object> <dx> <dy>: a finger moves that object (a scroll view's content) by dx, dy over half a second.
	static string Drag(string strRest)
	{
		string[] parts = strRest.Split(' ');
		float fX, fY;
		if (parts.Length < 3 || !float.TryParse(parts[parts.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out fX)
			|| !float.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fY))
			return "drag <object> <dx> <dy>";
		string strName = string.Join(" ", parts.Take(parts.Length - 2));
		GameObject go = FindObject(strName);
		if (go == null)
			return "no object or text " + strName;
		if (Covered(go))
			return "the update popup covers the screen";
		for (int i = 0; i < 15; i++)
		{
			go.transform.localPosition += new Vector3(fX / 15, fY / 15, 0);
			EngineHost.Frame();
		}
		return null;
	}

	// The forced-update popup covers the screen: only what lies on it can be pressed.
	static bool Covered(GameObject go)
	{
		MessageVersionPopup pPopup = UnityEngine.Object.FindObjectOfType<MessageVersionPopup>();
		if (pPopup == null || !pPopup.IsShowBox())
			return false;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (t == pPopup.transform)
				return false;
		}
		return true;
	}

	// Presses the Button on the object (or the one showing that text), or on its nearest ancestor with one.
	static string Click(string strName)
	{
		GameObject go = FindObject(strName);
		if (go == null)
			return "no object or text " + strName;
		if (Covered(go))
			return "the update popup covers the screen";
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			Button pButton = t.gameObject.GetComponents<Button>().FirstOrDefault();
			if (pButton == null)
				continue;
			if (!pButton.interactable)
				return PathOf(t.gameObject) + " is not interactable";
			try
			{
				pButton.onClick.Invoke();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			return null;
		}
		return "no button at " + PathOf(go);
	}

	// The screen: each active object with text, then the music playing.
	public static string Show()
	{
		System.Text.StringBuilder pScreen = new System.Text.StringBuilder();
		foreach (GameObject go in ActiveObjects())
		{
			foreach (Text pText in go.GetComponents<Text>())
			{
				if (pText.enabled && pText.text != "")
					pScreen.AppendLine(PathOf(go) + ": " + pText.text);
			}
		}
		foreach (AudioSource pSource in ActiveObjects().SelectMany(go => go.GetComponents<AudioSource>()))
		{
			if (pSource.loop && pSource.isPlaying && pSource.clip != null)
				pScreen.AppendLine("music: " + pSource.clip.name);
		}
		return pScreen.ToString();
	}
}
