// Stand-in for Unity's object model (Object, GameObject, Component, Transform): not the engine,
// only the members the game calls, with Unity's life cycle run by Engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool na = ReferenceEquals (a, null) || a.destroyed, nb = ReferenceEquals (b, null) || b.destroyed;
			if (na || nb) return na && nb;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }

		public static T Instantiate<T> (T original) where T : Object { return (T)Copy (original); }
		public static Object Instantiate (Object original) { return Copy (original); }
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject g = (GameObject)Copy (original);
			g.transform.position = position;
			g.transform.localEulerAngles = Vector3.zero;
			return g;
		}

		static Object Copy (Object original)
		{
			if (original is Material m) return new Material (m);
			GameObject src = (GameObject)original;
			var map = new Dictionary<object, object> ();
			GameObject g = src.Clone (map, null);
			foreach (Component c in map.Values.OfType<Component> ().ToList ()) c.Remap (map);
			g.name = src.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ().ToList ()) Engine.Send (c, "Awake");
			return g;
		}

		public static void Destroy (Object obj)
		{
			if (obj == null) return;
			Engine.destroyQueue.Add (obj);
		}

		public override string ToString () { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		internal bool started;
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }

		/// <summary>Engine parts copy whole; the game's components copy their public fields, and the rest starts fresh.</summary>
		internal Component Copy ()
		{
			if (GetType ().Assembly == typeof (Component).Assembly) return (Component)MemberwiseClone ();
			Component n = (Component)Activator.CreateInstance (GetType ());
			foreach (FieldInfo f in GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) f.SetValue (n, f.GetValue (this));
			return n;
		}
		internal virtual void Cloned () { }
		internal void Remap (Dictionary<object, object> map)
		{
			for (Type t = GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue (this);
					if (v != null && map.TryGetValue (v, out object n)) f.SetValue (this, n);
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) { Debug.Log (message); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		internal List<Component> components = new List<Component> ();
		internal bool asset;

		public GameObject (string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			transform = Array.IndexOf (types, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.roots.Add (this);
			foreach (Type t in types) if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (!asset) Engine.Send (c, "Awake");
			return c;
		}

		public static GameObject Find (string name)
		{
			return Engine.All ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.All ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		internal GameObject Clone (Dictionary<object, object> map, Transform parent)
		{
			GameObject g = new GameObject (name, transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			if (parent != null) Engine.roots.Remove (g);
			g.tag = tag; g.activeSelf = activeSelf;
			map [this] = g; map [transform] = g.transform;
			g.transform.parentRaw = parent;
			if (parent != null) parent.children.Add (g.transform);
			g.transform.localPosition = transform.localPosition;
			g.transform.localEulerAngles = transform.localEulerAngles;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = c.Copy ();
				n.gameObject = g; n.started = false; n.Cloned ();
				g.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in transform.children) child.gameObject.Clone (map, g.transform);
			return g;
		}
	}
}
