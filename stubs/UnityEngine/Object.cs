// Stand-in for the Unity engine (UnityEngine): objects, components and their life cycle.
// Not Unity's code; only the members the game's scripts call, doing the engine's work for them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

		/// <summary>The object's GameObject survives scene loads.</summary>
		public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;

		/// <summary>A live copy of a GameObject with all its components; fields that pointed at the
		/// original or its components point at the copy's own.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject();
			copy.name = source.name + "(Clone)";
			Dictionary<object, object> map = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			List<Component> clones = new List<Component>();
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour b) b.started = false;
				map[c] = clone;
				clones.Add(clone);
				copy.components.Add(clone);
			}
			foreach (Component clone in clones)
				for (Type t = clone.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(clone);
						if (value != null && !f.FieldType.IsValueType && map.TryGetValue(value, out object mapped)) f.SetValue(clone, mapped);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component clone in clones) Engine.Call(clone, "Awake");
			return copy;
		}

		public override string ToString() => name + " (UnityEngine." + GetType().Name + ")";
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal readonly bool inScene;

		/// <summary>Joins the current scene.</summary>
		public GameObject() : this(true) { }

		internal GameObject(bool inScene)
		{
			name = "New Game Object";
			this.inScene = inScene;
			AddComponent(typeof(Transform));
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

		Component AddComponent(Type type)
		{
			Engine.constructing = true;
			Component c;
			try { c = (Component)Activator.CreateInstance(type); }
			finally { Engine.constructing = false; }
			c.gameObject = this;
			components.Add(c);
			if (inScene) Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type && !c.destroyed);

		/// <summary>The first live object of the current scene with that name, or null.</summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && !o.destroyed);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		/// <summary>Calls the named method, public or not, on every MonoBehaviour of the object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}
}
