// Stand-in for Unity's assets and services (Resources, Material, Renderer, AudioSource,
// ParticleSystem, PlayerPrefs): sounds print their clip names; prefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Material (string name) { this.name = name; }
		public Material (Material source)
		{
			name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color> (source.colors);
		}
		public void SetColor (string property, Color value) { colors [property] = value; }
		public Color GetColor (string property) { return colors.TryGetValue (property, out Color c) ? c : color; }
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		public Material material
		{
			get { if (!own && shared != null) { shared = new Material (shared); own = true; } return shared; }
			set { shared = value; own = false; }
		}
		internal override void Cloned () { own = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; Console.WriteLine ("play " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop () { if (isPlaying) Console.WriteLine ("stop " + clip.name); isPlaying = false; }
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Console.WriteLine (string.Format ("sound {0} pitch {1:0.00} volume {2:0.00}", clip.name, pitch, volume * volumeScale));
		}
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			internal ParticleSystem system;
			public float startSize { get { return system.size; } set { system.size = value; } }
			public Color startColor { get { return system.color; } set { system.color = value; } }
			public float startRotation { get { return system.rotation; } set { system.rotation = value; } }
		}
		public struct ShapeModule
		{
			internal ParticleSystem system;
			public float radius { get { return system.radius; } set { system.radius = value; } }
		}
		float size = 1f, rotation, radius = 1f;
		Color color = Color.white;
		public MainModule main { get { return new MainModule { system = this }; } }
		public ShapeModule shape { get { return new ShapeModule { system = this }; } }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>Registers an asset under a path; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register (string path, Object asset)
		{
			if (asset is GameObject g)
			{
				void Mark (Transform t) { t.gameObject.asset = true; foreach (Transform c in t.children) Mark (c); }
				Mark (g.transform);
				Engine.roots.Remove (g);
			}
			assets [path] = asset;
		}

		public static Object Load (string path)
		{
			if (assets.TryGetValue (path, out Object o)) return o;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists (file)) return new TextAsset { name = path, text = File.ReadAllText (file) };
			return null;
		}

		/// <summary>Missing art and sound: an unregistered clip or material is a blank placeholder.</summary>
		public static T Load<T> (string path) where T : Object
		{
			Object o = Load (path);
			if (o == null && typeof (T) == typeof (AudioClip)) o = new AudioClip { name = path };
			if (o == null && typeof (T) == typeof (Material)) o = new Material (path);
			return o as T;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file { get { return Environment.GetEnvironmentVariable ("UNITY_PREFS") ?? Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, string> ();
			if (File.Exists (file))
				foreach (string line in File.ReadAllLines (file))
				{
					int tab = line.IndexOf ('\t');
					if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1);
				}
			return values;
		}

		public static bool HasKey (string key) { return Values ().ContainsKey (key); }
		public static void SetInt (string key, int value) { Values () [key] = value.ToString (); }
		public static int GetInt (string key, int defaultValue = 0) { return Values ().TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue; }
		public static void SetString (string key, string value) { Values () [key] = value; }
		public static string GetString (string key, string defaultValue = "") { return Values ().TryGetValue (key, out string v) ? v : defaultValue; }
		public static void Save () { File.WriteAllLines (file, Values ().Select (p => p.Key + "\t" + p.Value)); }
	}
}
