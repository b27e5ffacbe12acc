/*
 * One screen of UI. It hears its buttons and hands out the last one pushed, once; its buttons'
 * labels come from the language file under the button's name without "Button"/"Button_".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MyCanvas : MonoBehaviour
{
	string pushed = string.Empty;
	List<Button> heard = new List<Button> ();
	List<Text> labels = new List<Text> ();
	List<string> keys = new List<string> ();

	void Awake () { ReAwake (); }
	void Start () { ReStart (); }

	static string Strip (string name)
	{
		name = name.Replace ("(Clone)", "");
		if (name.StartsWith ("Button_")) return name.Substring (7);
		if (name.StartsWith ("Button")) return name.Substring (6);
		return name;
	}

	/// <summary>Finds the buttons and their labels again.</summary>
	public void ReAwake ()
	{
		labels.Clear ();
		keys.Clear ();
		Collect (transform);
	}

	void Collect (Transform t)
	{
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild (i);
			Button button = child.gameObject.GetComponent<Button> ();
			if (button != null) {
				string key = Strip (child.name);
				if (!heard.Contains (button)) {
					heard.Add (button);
					button.onClick.AddListener (() => { if (!MUI.IsDialog) pushed = key; });
				}
				for (int j = 0; j < child.childCount; j++) {
					Text label = child.GetChild (j).gameObject.GetComponent<Text> ();
					if (label == null) continue;
					labels.Add (label);
					keys.Add (key);
				}
			}
			Collect (child);
		}
	}

	/// <summary>Puts the texts of the current language on the labels.</summary>
	public void ReStart ()
	{
		for (int i = 0; i < labels.Count; i++) labels [i].text = Localize.GetText (keys [i]);
	}

	public void FadeIn ()
	{
		pushed = string.Empty;
		gameObject.SetActive (true);
	}

	public void FadeOut ()
	{
		gameObject.SetActive (false);
	}

	public void Disable ()
	{
		pushed = string.Empty;
		gameObject.SetActive (false);
	}

	/// <summary>The name of the button pushed since the last call, without its prefix, else "".</summary>
	public string GetPushButton ()
	{
		string name = pushed;
		pushed = string.Empty;
		return name;
	}
}
