/*
 * Reads commands from stdin and plays them against the engine. Main registers the scene builders,
 * loads the menu and hands each line to Play.Run. Run sets Input state, runs the frames it needs
 * and resets that state, so each command's input lasts only its own frames. Find, Touch and
 * Release turn a button name into a touch at its position. Show and Value print an object's
 * components and script fields through reflection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: it plays the engine's part. It builds the scenes, loads the menu, then runs the
/// player's input from stdin, one command a line, until the input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		// Loading the menu through Run gives it the same settling frame as a typed load command.
		Play.Run("load Screen2");
		for (string line; (line = Console.ReadLine()) != null;) Play.Run(line);
	}
}

/// <summary>
/// The player's commands; README lists them.
/// </summary>
public static class Play
{
	public static void Run(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Empty entries are dropped, so runs of spaces do not shift word positions; a line whose
		// first word starts with # is skipped.
		if (word.Length == 0 || word[0].StartsWith("#")) return;
		try {
			switch (word[0]) {
			case "load":
				Engine.Load(word[1]);
				// The frame right after the build runs Awake and Start of the new scene's scripts.
				Engine.Frame();
				break;
			case "frames":
				Engine.Frames(int.Parse(word[1]));
				break;
			case "tap":
				Touch(word[1], TouchPhase.Began);
				// A tap takes three frames: Began, Ended, then one with no touch.
				Release(word[1], 0, 0);
				break;
			case "hold":
				// Offsets are read only when both are given; with four words or fewer the touch
				// lands on the centre.
				float dx = word.Length > 4 ? Number(word[3]) : 0, dy = word.Length > 4 ? Number(word[4]) : 0;
				Touch(word[1], TouchPhase.Began, dx, dy);
				// The Began frame counts as the first, so "hold gaz_btn 10" runs 1 Began and 9
				// Stationary frames, then the two release frames: 12 in all.
				for (int i = 1; i < int.Parse(word[2]); i++) Touch(word[1], TouchPhase.Stationary, dx, dy);
				Release(word[1], dx, dy);
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(word[1], true);
				// GetKeyDown is true only in the first of these frames, since lastKeys takes the
				// held set at the end of each frame.
				Input.keys.Add(key);
				Engine.Frames(int.Parse(word[2]));
				Input.keys.Remove(key);
				break;
			case "axis":
				Input.axes["Horizontal"] = Number(word[1]);
				Input.axes["Vertical"] = Number(word[2]);
				Engine.Frames(int.Parse(word[3]));
				Input.axes.Clear();
				break;
			case "click":
				Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0);
				Input.mouseUp = true;
				// mouseUp stays true for exactly one frame, so GUI.Button and GetButtonUp("Fire1")
				// see one click.
				Engine.Frame();
				Input.mouseUp = false;
				break;
			case "send":
				// A fourth word that parses as an int is passed as that number, and any other
				// fourth word is looked up as an object; with no fourth word the argument is null.
				Find(word[1]).SendMessage(word[2], word.Length < 4 ? null : int.TryParse(word[3], out int number) ? (object)number : Find(word[3]));
				break;
			case "move":
				Find(word[1]).transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
				break;
			case "show":
				Show(Find(word[1]));
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.values) Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			default:
				Console.WriteLine("Unknown command: " + word[0]);
				break;
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("Error: " + e.Message);
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// An object of the loaded scene by name, an active one first.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy)
		?? Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("No object named " + name);

	/// <summary>
	/// One frame with a touch on the named button's collider, dx, dy from its centre.
	/// </summary>
	public static void Touch(string name, TouchPhase phase, float dx = 0, float dy = 0)
	{
		Vector3 button = Find(name).transform.position;
		// The array is replaced, not appended to, so this is the only touch in the frame.
		Input.touches = new[] { new Touch { position = new Vector2(button.x + dx, button.y + dy), phase = phase } };
		Engine.Frame();
	}

	/// <summary>
	/// The touch ends, then one frame more, in which Control handles the press.
	/// </summary>
	static void Release(string name, float dx, float dy)
	{
		Touch(name, TouchPhase.Ended, dx, dy);
		// The extra frame has no touch, so the Ended phase is seen in one frame only.
		Input.touches = new Touch[0];
		Engine.Frame();
	}

	static void Show(GameObject gameObject)
	{
		Console.WriteLine(gameObject.name + (gameObject.activeSelf ? " (active)" : " (inactive)") + " at " + gameObject.transform.position + ", turned " + gameObject.transform.eulerAngles);
		foreach (Component component in gameObject.components) {
			// A component that matches no case gives null and prints no line; a script lists only
			// the public instance fields its own class declares.
			string state = component switch {
				Text text => "\"" + text.text + "\"" + (text.enabled ? "" : " (disabled)"),
				Image image => "fill " + image.fillAmount + ", colour " + image.color,
				Slider slider => slider.value + " of " + slider.maxValue,
				AudioSource audio => (audio.isPlaying ? "playing " : "stopped ") + audio.clip,
				Animator animator => "state " + animator.state + ", switch " + animator.GetInteger("switch"),
				Renderer renderer => renderer.enabled ? "shown" : "hidden",
				MonoBehaviour script => string.Join(", ", script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + " = " + Value(f.GetValue(script)))),
				_ => null
			};
			if (state != null) Console.WriteLine("  " + component.GetType().Name + ": " + state);
		}
	}

	static string Value(object value)
	{
		if (value is Array array) return "[" + string.Join(", ", array.Cast<object>().Select(Value)) + "]";
		if (value is UnityEngine.Object obj) return obj == null ? "null" : obj.name;
		// A struct outside any namespace, such as Game_Manager.LvlOpen, prints its fields, e.g.
		// {LevelCurrent = 0, LevelEnded = 0, Score = 0, Star = 0}; Vector3 and enums fall through
		// to ToString.
		if (value != null && value.GetType().IsValueType && !(value is Enum) && value.GetType().Namespace == null)
			return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " = " + f.GetValue(value))) + "}";
		return value?.ToString() ?? "null";
	}
}
