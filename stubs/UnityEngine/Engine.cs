// Stand-in for the game engine (UnityEngine): the frame loop, physics, input, scenes and settings
// that the game's scripts rely on. Engine is the part that the host (example/, tests/) calls; the
// rest has only the members that the scripts call. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The loaded scene's objects, in the order they were made.
		/// </summary>
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static string pendingScene;
		static List<Object> doomed = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

		/// <summary>
		/// Takes the object and its children out of the scene, as a prefab; path makes it a resource.
		/// </summary>
		public static GameObject Asset(GameObject prefab, string path = null)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Asset(child.gameObject);
			if (path != null) assets[path] = prefab;
			return prefab;
		}

		/// <summary>
		/// Removes the loaded scene's objects and builds the named scene now.
		/// </summary>
		public static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) root.Disabled(true);
			foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) Forget(root);
			routines.Clear();
			touching.Clear();
			doomed.Clear();
			build();
		}

		/// <summary>
		/// One frame of 0.02 s: Awake, Start, the fixed step with physics while time runs, Update,
		/// coroutines, LateUpdate, OnGUI, then the deferred destroys and a pending scene load.
		/// </summary>
		public static void Frame()
		{
			for (List<MonoBehaviour> waking; (waking = Scripts().Where(s => !s.awoken).ToList()).Count > 0;)
				foreach (MonoBehaviour script in waking) {
					script.awoken = true;
					Call(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			if (Time.timeScale > 0) {
				Run("FixedUpdate");
				Step();
			}
			Run("Update");
			foreach (Routine routine in routines.ToList())
				if (routine.owner != null && routine.owner.gameObject.activeInHierarchy && (routine.wait -= Time.deltaTime) <= 0) Advance(routine);
			Run("LateUpdate");
			Run("OnGUI");
			foreach (Object obj in doomed.ToList()) Remove(obj);
			doomed.Clear();
			Input.lastKeys = new HashSet<KeyCode>(Input.keys);
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Run(string method)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.enabled && script.started && script.gameObject.activeInHierarchy) Call(script, method);
		}

		/// <summary>
		/// Calls a script's method, public or private, if it has one; an exception is printed, as the
		/// engine's console shows it, and the frame goes on.
		/// </summary>
		public static void Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (info == null) return;
			try {
				info.Invoke(script, info.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + script.GetType().Name + "." + method + ")");
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Advance(routine);
		}

		static void Advance(Routine routine)
		{
			if (routine.body.MoveNext()) routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
			else routines.Remove(routine);
		}

		internal static void Destroy(Object obj)
		{
			doomed.Add(obj);
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component component) {
				obj.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			if (gameObject.activeInHierarchy) gameObject.Disabled(true);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			Forget(gameObject);
		}

		static void Forget(GameObject gameObject)
		{
			foreach (Object part in gameObject.components.Append<Object>(gameObject)) part.destroyed = true;
			objects.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children) Forget(child.gameObject);
		}

		/// <summary>
		/// Copies the object and its children with their components into the scene; references that
		/// point inside the original point at the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
				map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Copies what the engine would save of a component: a script's public fields, all of an
		/// engine component's fields.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized && (field.IsPublic || type.Namespace?.StartsWith("UnityEngine") == true))
						field.SetValue(to, Remap(field.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj) return map.TryGetValue(obj, out Object copy) ? copy : obj;
			if (!(value is Array array)) return value;
			Array copies = (Array)array.Clone();
			for (int i = 0; i < copies.Length; i++) copies.SetValue(Remap(copies.GetValue(i), map), i);
			return copies;
		}

		internal static List<Collider> Colliders() => Live().SelectMany(g => g.components.OfType<Collider>()).ToList();

		static Transform Root(Transform transform) => transform.parent == null ? transform : Root(transform.parent);

		/// <summary>
		/// Each pair of overlapping boxes of different hierarchies: OnTriggerEnter on the first step
		/// and OnTriggerStay on each step where either is a trigger, else OnCollisionStay.
		/// </summary>
		static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
					if (Root(a.transform) == Root(b.transform) || Math.Abs(d.x) >= reach.x || Math.Abs(d.y) >= reach.y || Math.Abs(d.z) >= reach.z) continue;
					now.Add((a, b));
					if (a.isTrigger || b.isTrigger) {
						if (!touching.Contains((a, b))) {
							Send(a, "OnTriggerEnter", b);
							Send(b, "OnTriggerEnter", a);
						}
						Send(a, "OnTriggerStay", b);
						Send(b, "OnTriggerStay", a);
					} else {
						Send(a, "OnCollisionStay", new Collision { gameObject = b.gameObject });
						Send(b, "OnCollisionStay", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static void Send(Collider to, string message, object other)
		{
			foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (script.enabled && to.gameObject.activeInHierarchy) Call(script, message, other);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box on the ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider box in Engine.Colliders()) {
				Vector3 low = box.transform.position - box.size * 0.5f, high = box.transform.position + box.size * 0.5f;
				float near = 0, far = best;
				if (Slab(ray.origin.x, ray.direction.x, low.x, high.x, ref near, ref far) && Slab(ray.origin.y, ray.direction.y, low.y, high.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, low.z, high.z, ref near, ref far) && near < best) {
					best = near;
					hitInfo.collider = box;
					hitInfo.point = ray.origin + ray.direction * near;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f) return origin >= low && origin <= high;
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float unscaledDeltaTime => 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, D, S, W, Space }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The player's input, set by the host for each frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		/// <summary>
		/// True in the frame that the mouse button is released.
		/// </summary>
		public static bool mouseUp;

		public static bool GetKey(KeyCode key) => keys.Contains(key);

		public static bool GetKeyDown(string name)
		{
			KeyCode key = Enum.Parse<KeyCode>(name, true);
			return keys.Contains(key) && !lastKeys.Contains(key);
		}

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && mouseUp;
	}

	/// <summary>
	/// Held in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void Save()
		{
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) => Engine.assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width => 800;
	}

	public static class GUI
	{
		/// <summary>
		/// True in the frame of a click inside position.
		/// </summary>
		public static bool Button(Rect position, string text) => Input.mouseUp && position.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	}

	/// <summary>
	/// Draws nothing: there is no editor view here.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientSkyColor;
	}
}
