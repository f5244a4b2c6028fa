// The start's typed commands, the player's hands: click, call, type, gui, wait, show, quit; and load, the
// engine's opening of a scene by name (Unity's build list or editor), for the scenes no code loads; mouse X Y,
// where the finger or pointer is on the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
	/// Runs one command line; false when it is quit.
	public bool Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(words[0].Length).Trim();
		try
		{
			return Run(words, rest);
		}
		catch (Exception e)
		{
			// As in Unity, a handler's exception is logged and the frames go on.
			Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			return true;
		}
	}

	bool Run(string[] words, string rest)
	{
		switch (words[0])
		{
		case "quit":
			return false;
		case "wait":
			Engine.RunFor(float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "load":
			Engine.LoadScene(rest);
			Engine.Frame();
			break;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
			break;
		case "gui":
			Engine.PressGui(rest.Replace("\\n", "\n"));
			Engine.Frame();
			break;
		case "click":
			Click(rest);
			break;
		case "type":
			Type(words.Length > 1 ? words[1] : "", rest.Substring(Math.Min(rest.Length, words[1].Length)).Trim());
			break;
		case "call":
			if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
			{
				// A path with spaces (a list's "item index:0") is quoted.
				string[] after = rest.Substring(rest.IndexOf('"', 1) + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Call(rest.Substring(1, rest.IndexOf('"', 1) - 1), after.Length > 0 ? after[0] : "", after.Skip(1).ToArray());
				break;
			}
			// A path may hold spaces (a list item's "item index:0"): the most leading words that name an object.
			int n = PathWords(words);
			Call(words.Length > 1 ? string.Join(" ", words, 1, n) : "", words.Length > 1 + n ? words[1 + n] : "", words.Skip(2 + n).ToArray());
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	/// The object at a path from a scene root ("Root/Child"), or by name.
	public static GameObject Find(string path)
	{
		foreach (GameObject go in Engine.AllObjects)
		{
			if (go.activeInHierarchy && (PathOf(go) == path))
			{
				return go;
			}
		}
		foreach (GameObject go in Engine.AllObjects)
		{
			if (go.activeInHierarchy && go.name == path)
			{
				return go;
			}
		}
		Console.WriteLine("no active object: " + path);
		return null;
	}

	/// How many words after "call" the path takes: the most that name an active object (a list row's
	/// name holds a space, "item index:0"), else one.
	static int PathWords(string[] words)
	{
		for (int n = words.Length - 2; n > 1; n--)
		{
			string path = string.Join(" ", words, 1, n);
			if (Engine.AllObjects.Any(go => go.activeInHierarchy && PathOf(go) == path))
			{
				return n;
			}
		}
		return 1;
	}

	public static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
		{
			path = t.name + "/" + path;
		}
		return path;
	}

	/// A touch on the object: NGUI's camera sends it OnPress and OnClick.
	public static void Click(string path)
	{
		GameObject go = Find(path);
		if (go != null)
		{
			UICamera.Click(go);
			Engine.Frame();
		}
	}

	/// Text typed into a UIInput and submitted.
	public static void Type(string path, string text)
	{
		GameObject go = Find(path);
		UIInput input = go != null ? go.GetComponents<UIInput>().FirstOrDefault() : null;
		if (input == null)
		{
			Console.WriteLine("no UIInput at " + path);
			return;
		}
		input.value = text;
		input.Submit();
		Engine.Frame();
	}

	/// A handler that a scene's button would be bound to, called with its arguments.
	public static void Call(string path, string method, string[] args)
	{
		GameObject go = Find(path);
		if (go == null)
		{
			return;
		}
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo mi = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
			if (mi != null)
			{
				ParameterInfo[] ps = mi.GetParameters();
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					Type t = ps[i].ParameterType;
					// An argument that no text makes (a row's record) is a script's field named as PATH.field, as a bound button passes it.
					values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : typeof(IConvertible).IsAssignableFrom(t) ? Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture) : Field(args[i]);
				}
				mi.Invoke(mb, values);
				Engine.Frame();
				return;
			}
		}
		Console.WriteLine("no method " + method + " on " + path);
	}

	/// The value of a field of a script of the object: "PATH.field".
	static object Field(string arg)
	{
		int dot = arg.LastIndexOf('.');
		GameObject go = dot > 0 ? Find(arg.Substring(0, dot)) : null;
		if (go == null)
		{
			return null;
		}
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			FieldInfo fi = mb.GetType().GetField(arg.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (fi != null)
			{
				return fi.GetValue(mb);
			}
		}
		return null;
	}

	/// The active labels and sprites that show something, and the buttons, of the scene, by path.
	public static void Show()
	{
		foreach (GameObject go in Engine.AllObjects.ToList())
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			// What the object holds; asking with GetComponent would give a placeholder the script.
			UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
			if (label != null && !string.IsNullOrEmpty(label.text))
			{
				Console.WriteLine("label  " + PathOf(go) + " = " + label.text);
			}
			UIToggle toggle = go.GetComponents<UIToggle>().FirstOrDefault();
			if (toggle != null)
			{
				Console.WriteLine("toggle " + PathOf(go) + " = " + (toggle.value ? "on" : "off"));
			}
			UISprite sprite = go.GetComponents<UISprite>().FirstOrDefault();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			{
				Console.WriteLine("sprite " + PathOf(go) + " = " + sprite.spriteName);
			}
			// An animated text playing (a battle's damage number).
			EffectManager text = go.GetComponents<EffectManager>().FirstOrDefault();
			if (text != null && text.Playing && !string.IsNullOrEmpty(text.Text))
			{
				Console.WriteLine("text   " + PathOf(go) + " = " + text.Text);
			}
			// A button: what a touch reaches, a script with OnClick (NGUI's camera sends it to any).
			if (go.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null))
			{
				Console.WriteLine("button " + PathOf(go));
			}
		}
	}
}
