// The host: does the Unity player's part. `host [scene]` builds the scenes, loads the first one (default Boot),
// then reads one command a line from standard input and prints what it shows to standard output.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers every scene, loads the scene named by the first argument or Boot, then answers
/// commands until quit is requested or input ends.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Scenes.RegisterAll();
		Engine.LoadScene(args.Length > 0 ? args[0] : "Boot");
		string line;
		// The quit flag is tested before each read, so no further line is taken from input once
		// quit has been requested.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			Console.Write(HostLoop.Run(line));
		}
	}
}

// One command of the host; returns what it printed. Tests call it too.
public static class HostLoop {
	/// <summary>
	/// The first word is the verb. A FormatException or OverflowException from any parse becomes
	/// one error line quoting the command, while other exceptions reach the caller.
	/// </summary>
	public static string Run(string command) {
		string rest = command.Trim();
		string verb = Next(ref rest);
		try {
			switch (verb) {
				case "": break;
				case "frames":
					// Stops early once a frame requests quit; a count of zero or less runs no
					// frame.
					for (int i = int.Parse(rest); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
					break;
				case "wait": Engine.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "mouse":
					string x = Next(ref rest);
					// x is the first word and y is all the rest, so "mouse 100 200" puts the
					// pointer at (100, 200, 0). A missing y fails the parse and is reported as a
					// bad value.
					Input.mousePosition = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture), 0);
					break;
				case "show":
					string root = rest == "" ? null : Next(ref rest);
					return Engine.Render(root) ?? "error: no object " + root + "\n";
				case "load": Engine.LoadScene(rest); break;
				case "quit": Application.Quit(); break;
				case "pause":
					// Anything but exactly on or off is reported as a bad value.
					if (rest != "on" && rest != "off") throw new FormatException();
					Engine.SendToAll("OnApplicationPause", rest == "on");
					break;
				case "click": case "hover": case "type": case "set": case "menu":
					string path = Next(ref rest);
					GameObject go = GameObject.Find(path);
					if (go == null) return "error: no object " + path + "\n";
					return Act(verb, go, rest);
				default: return "error: unknown command " + verb + "\n";
			}
		} catch (Exception e) when (e is FormatException || e is OverflowException) {
			return "error: bad value in '" + command.Trim() + "'\n";
		}
		return "";
	}

	static string Act(string verb, GameObject go, string arg) {
		switch (verb) {
			case "click":
				if (!Engine.OnScreen(go)) return "error: " + go.name + " is off screen\n";
				if (go.collider != null && !go.collider.enabled) return "error: " + go.name + " cannot be clicked\n";
				// The hovered object is set before OnClick so that handlers see the clicked
				// object. One frame then runs to show the click's effects.
				UICamera.hoveredObject = go;
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Engine.Frame();
				break;
			case "hover":
				// Any argument but on, including an empty one, clears the hovered object and sends
				// false.
				bool on = arg == "on";
				UICamera.hoveredObject = on ? go : null;
				go.SendMessage("OnHover", on, SendMessageOptions.DontRequireReceiver);
				break;
			case "type":
				UIInput input = go.GetComponent<UIInput>();
				if (input == null) return "error: " + go.name + " has no input\n";
				input.value = arg;
				break;
			case "set":
				UISlider slider = go.GetComponent<UISlider>();
				UIToggle toggle = go.GetComponent<UIToggle>();
				// A slider takes a float. A toggle is true for on, true or 1 and false for
				// anything else. With neither, the argument is read as a field name and a value.
				if (slider != null) slider.value = float.Parse(arg, CultureInfo.InvariantCulture);
				else if (toggle != null) toggle.value = arg == "on" || arg == "true" || arg == "1";
				else return SetField(go, arg);
				break;
			case "menu":
				// The whole argument is the menu item text, so it may hold spaces. The first
				// matching method, public or not, runs, and an exception it throws is logged while
				// the command still prints nothing.
				foreach (MonoBehaviour m in Scripts(go)) {
					MethodInfo mi = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.GetCustomAttribute<ContextMenu>()?.menuItem == arg);
					if (mi != null) {
						try {
							mi.Invoke(m, null);
						} catch (TargetInvocationException e) {
							Debug.LogError(e.InnerException);
						}
						return "";
					}
				}
				return "error: " + go.name + " has no menu item " + arg + "\n";
		}
		return "";
	}

	// the scripts on the object itself
	static MonoBehaviour[] Scripts(GameObject go) {
		return go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go).ToArray();
	}

	// "FIELD VALUE": a public field of a script on the object, as the inspector sets it (e.g. AILevelRun's useMissingSeedsFile)
	static string SetField(GameObject go, string arg) {
		// Only public fields are found, on the first script that has one. Enums parse by member
		// name and other types go through Convert.ChangeType with invariant culture, so speed 1.5
		// sets a float field to 1.5.
		string name = Next(ref arg);
		foreach (MonoBehaviour m in Scripts(go)) {
			FieldInfo f = m.GetType().GetField(name);
			if (f != null) {
				try {
					f.SetValue(m, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, arg) : Convert.ChangeType(arg, f.FieldType, CultureInfo.InvariantCulture));
				} catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is OverflowException) {
					return "error: bad value " + arg + "\n";
				}
				return "";
			}
		}
		return "error: " + go.name + " has no slider, toggle or field " + name + "\n";
	}

	// the first word of rest, or a "quoted path" (names may hold spaces); rest keeps what follows
	static string Next(ref string rest) {
		// A leading quote ends at the next quote, otherwise the word ends at the first space, else
		// at the end. For "Main Camera" 3 with its quotes, end is 12, the word is Main Camera and
		// rest becomes 3. An empty rest gives an empty word and stays empty.
		int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
		if (end < 0) end = rest.Length;
		string word = rest.Substring(0, end).Trim('"');
		rest = rest.Substring(Math.Min(end + 1, rest.Length)).Trim();
		return word;
	}
}
