// The engine host's part, not game code: starts the game and carries out the typed commands.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from typed commands. Start registers the scenes built in code and loads the
/// first one. Execute dispatches each line on its first word: it steps frames, holds keys, presses
/// ETCButtons, calls script methods by reflection, shows objects or prints the screen. Find, Click
/// and Screen see the world only through Engine.Live.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene(EncryptManager.getInstance().decode("AQEFBg=="));
	}

	// Carries out one command; false when it asks to quit.
	public static bool Execute(string line)
	{
		// RemoveEmptyEntries drops runs of spaces, so "frames  5" still gives two words, and a
		// blank line gives none and is ignored.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		// A missing argument becomes the empty string, which the commands then report as not found
		// or not a number.
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "quit":
			return false;
		case "frames":
			// When the parse fails, TryParse leaves frames at 0, so the loop below runs no frame.
			if (!int.TryParse(arg, out int frames))
				Console.WriteLine("not a number: " + arg);
			for (; frames > 0; frames--)
				Engine.Frame();
			break;
		case "key":
		case "unkey":
			if (!Enum.TryParse(arg, out KeyCode key))
				Console.WriteLine("no key: " + arg);
			else if (words[0] == "key")
				Engine.HoldKey(key);
			else
				Engine.ReleaseKey(key);
			break;
		case "press":
		case "release":
			ETCButton button = Find(arg, false)?.GetComponent<ETCButton>();
			if (button == null)
				Console.WriteLine("no button: " + arg);
			else if (words[0] == "release")
				button.Release();
			else if (!button.Press())
				Console.WriteLine("cannot press: " + arg);
			break;
		case "click":
			Click(arg, words.Length > 2 ? words[2] : "");
			break;
		case "open":
			// Inactive objects are searched too, so hidden popups and levels can be shown.
			GameObject go = Find(arg, true);
			if (go == null)
				Console.WriteLine("no object: " + arg);
			else
				go.SetActive(true);
			break;
		case "screen":
			Screen();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	static GameObject Find(string name, bool inactiveToo)
	{
		foreach (GameObject go in Engine.Live(inactiveToo))
			if (go.name == name)
				return go;
		return null;
	}

	// Calls a script's public method, as a UI button does; a parameter gets null.
	static void Click(string name, string method)
	{
		GameObject go = Find(name, false);
		foreach (MonoBehaviour script in go == null ? new MonoBehaviour[0] : go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				if (m.Name == method) {
					try {
						// Only the first public method with that name is called, on the first
						// script that has one. An exception inside it is logged, and the command
						// still counts as done.
						m.Invoke(script, new object[m.GetParameters().Length]);
					} catch (TargetInvocationException e) {
						Debug.Log(e.InnerException);
					}
					return;
				}
		Console.WriteLine("no object or method: " + name + " " + method);
	}

	// The camera's position, then each active object that shows something.
	static void Screen()
	{
		MainScene main = UnityEngine.Object.FindObjectOfType<MainScene>();
		Console.WriteLine("camera " + (main == null ? Vector3.zero : main.cameraObj.position));
		foreach (GameObject go in Engine.Live(false)) {
			// The first non-null of label text, text mesh, UI sprite name and tk2d sprite name is
			// printed, so an object with several shows only the first.
			string shows = go.GetComponent<UILabel>()?.text ?? go.GetComponent<tk2dTextMesh>()?.text ?? go.GetComponent<UISprite>()?.spriteName ?? go.GetComponent<tk2dSprite>()?.spriteName;
			string clip = go.GetComponent<tk2dSpriteAnimator>()?.clipName;
			if (shows != null || clip != null)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00} {3}{4}", go.name, go.transform.position.x, go.transform.position.y, shows, clip == null ? "" : " playing " + clip));
		}
	}
}
