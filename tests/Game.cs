using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's state and the scripts' statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared set-up: each test loads one of the example's scenes afresh, with PlayerPrefs cleared and
/// the statics reset, and gives the player's input through the example's commands.
/// </summary>
static class Game
{
	static StringWriter output = new StringWriter();

	static Game()
	{
		Scenes.Register();
		Engine.scenes["empty"] = () => { };
	}

	public static void Fresh(string scene, params (string key, int value)[] prefs)
	{
		Engine.Load("empty");
		PlayerPrefs.values.Clear();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Time.timeScale = 1;
		UI.button = null;
		UI.butt = 0;
		Global.lvl = 0;
		Global.antiradar = false;
		typeof(menu_manager).GetField("adscount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		UnityEngine.Random.InitState(1);
		Console.SetOut(output = new StringWriter());
		Play.Run("load " + scene);
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Play.Run(line);
	}

	public static string Output => output.ToString();
	public static int Ads => Output.Split("[ad]").Length - 1;
	public static GameObject Find(string name) => Play.Find(name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static bool Active(string name) => Find(name).activeSelf;
	public static Control Control => Get<Control>("Game");

	/// <summary>
	/// Runs frames until the condition holds, at most limit of them.
	/// </summary>
	public static bool Until(Func<bool> condition, int limit)
	{
		for (int i = 0; i < limit && !condition(); i++) Engine.Frame();
		return condition();
	}

	public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
}
