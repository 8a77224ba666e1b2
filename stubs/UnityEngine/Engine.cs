// Stand-in for the Unity engine's player loop: the host's side of the engine. The host builds the
// scenes, sets the input, delivers the physics' trigger events and runs the frames; the scripts
// only see the UnityEngine members above.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		/// <summary>The scenes in the build: each builds its objects in the current scene.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>The scenes built since the host last cleared it.</summary>
		public static readonly List<string> Loaded = new List<string>();
		/// <summary>The elements the last frame's OnGUI calls drew: kind ("button", "label", "box", "field") and text.</summary>
		public static readonly List<(string kind, string text)> screen = new List<(string, string)>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>The button text the host clicks in the next frame, and the text it types.</summary>
		public static string click, typed;
		public static bool quitting;
		/// <summary>Exceptions the scripts threw; the engine logs them and goes on, as Unity does.</summary>
		public static int errors;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string levelToLoad;
		internal static bool constructing;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>The live objects of the current scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

		/// <summary>A fresh engine whose PlayerPrefs are kept in the given file.</summary>
		public static void Start(string prefsFile)
		{
			objects.Clear(); destroyQueue.Clear(); Scenes.Clear(); Loaded.Clear(); screen.Clear();
			touches.Clear(); axes.Clear();
			click = typed = levelToLoad = null;
			quitting = false;
			errors = 0;
			Time.timeScale = 1;
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>A prefab: an object outside the scene, which only Instantiate brings in.</summary>
		public static GameObject Prefab(string name) => new GameObject(false) { name = name };

		/// <summary>Builds the named scene now, as LoadLevel does at the end of a frame.</summary>
		public static void Load(string scene)
		{
			if (!Scenes.TryGetValue(scene, out Action build))
			{
				Fail("Level '" + scene + "' couldn't be loaded because it is not in the build");
				return;
			}
			foreach (GameObject o in objects.Where(o => !o.kept)) Kill(o);
			objects.RemoveAll(o => o.destroyed);
			Time.timeSinceLevelLoad = 0;
			Loaded.Add(scene);
			build();
		}

		/// <summary>One frame: Start where due, Update, OnGUI, then the frame's destroys and scene load.</summary>
		public static void Frame()
		{
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled) StartOnce(b);
			foreach (MonoBehaviour b in Behaviours()) Run(b, "Update");
			screen.Clear();
			foreach (MonoBehaviour b in Behaviours()) Run(b, "OnGUI");
			click = typed = null;
			foreach (Object o in destroyQueue)
				if (o is GameObject g) Kill(g);
				else { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			destroyQueue.Clear();
			objects.RemoveAll(o => o.destroyed);
			if (levelToLoad != null)
			{
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		/// <summary>The physics' report that other's collider entered (or left) trigger's.</summary>
		public static string Trigger(string trigger, string other, bool enter)
		{
			GameObject t = GameObject.Find(trigger), o = GameObject.Find(other);
			if (!t || !o) return "There is no object " + (t ? other : trigger) + ".";
			Collider collider = o.GetComponent<Collider>();
			if (!collider) return other + " has no collider.";
			foreach (Component c in t.components.ToArray())
				if (c is MonoBehaviour) Call(c, enter ? "OnTriggerEnter" : "OnTriggerExit", collider);
			return null;
		}

		internal static bool Draw(string kind, string text)
		{
			screen.Add((kind, text));
			if (kind != "button" || text != click) return false;
			click = null;
			return true;
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		static void Run(MonoBehaviour b, string method)
		{
			if (b.destroyed || !b.enabled) return;
			StartOnce(b);
			Call(b, method);
		}

		static void StartOnce(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Call(b, "Start");
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
		}

		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type type))
				types[name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			return type;
		}

		/// <summary>Calls the named method, public or not, if the component has one.</summary>
		internal static void Call(Component target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, args.Select(a => a.GetType()).ToArray(), null);
				if (m == null) continue;
				try { m.Invoke(target, args); }
				catch (TargetInvocationException e) { Fail(e.InnerException.ToString()); }
				return;
			}
		}

		static void Fail(string message)
		{
			errors++;
			Console.WriteLine("Error: " + message);
		}
	}
}
