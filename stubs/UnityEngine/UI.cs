// Stand-in for Unity's UI (Text, Button, RawImage): texts and buttons that the console player's
// show prints and its click presses. Not the engine.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<System.Action> listeners = new List<System.Action> ();
		public void AddListener (System.Action call) { listeners.Add (call); }
		public void Invoke () { foreach (var a in listeners.ToArray ()) a (); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
		internal override void Cloned () { onClick = new Events.UnityEvent (); }
		internal string label
		{
			get
			{
				foreach (Transform c in transform.children) { Text t = c.gameObject.GetComponent<Text> (); if (t != null) return t.text; }
				return "";
			}
		}
	}

	public class RawImage : Behaviour
	{
		public Color color = Color.white;
	}
}
