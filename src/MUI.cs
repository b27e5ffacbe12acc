/*
 * The game's screen helpers: the full-screen fade, the hint balloons shown on a Signboard, and
 * the one modal dialog built from a list of buttons. While a dialog is open the canvases and
 * corner buttons ignore presses, and DialogUpdate reports the pressed button once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class MUI
{
	public enum PLANE { XY, XZ }

	public static PLANE planeMode = PLANE.XY;
	public static Vector2 defaultScreenSize = new Vector2 (480, 800);

	//---- Fade ----//
	class Fade : MonoBehaviour
	{
		public RawImage image;
		public Color color;
		public float length, time;
		public bool toColor;

		void Update ()
		{
			time += Time.deltaTime;
			float a = (length > 0) ? Mathf.Clamp01 (time / length) : 1f;
			image.color = new Color (color.r, color.g, color.b, toColor ? a : 1f - a);
		}
	}
	static Fade fade;

	static void StartFade (float seconds, Color color, bool toColor)
	{
		if (fade == null) {
			fade = new GameObject ("Fade", typeof (RectTransform), typeof (RawImage)).AddComponent<Fade> ();
			fade.image = fade.GetComponent<RawImage> ();
		}
		fade.color = color;
		fade.length = seconds;
		fade.time = 0f;
		fade.toColor = toColor;
		fade.image.color = new Color (color.r, color.g, color.b, toColor ? 0f : 1f);
	}

	/// <summary>The screen comes out of the colour over the given seconds.</summary>
	public static void FadeIn (float seconds, Color color) { StartFade (seconds, color, false); }

	/// <summary>The screen goes into the colour over the given seconds.</summary>
	public static void FadeOut (float seconds, Color color) { StartFade (seconds, color, true); }

	//---- Balloon ----//
	static string[] balloonLanguages = new string[0];

	/// <summary>The footers, comma separated, that have their own balloon art; the first is the fallback.</summary>
	public static void BalloonSetLanguage (string footers)
	{
		balloonLanguages = footers.Split (',');
	}

	static void Balloon (Signboard board, string key, Vector2 viewport, float time)
	{
		string footer = Localize.footer;
		if (footer != string.Empty && System.Array.IndexOf (balloonLanguages, footer) < 0) footer = balloonLanguages [0];
		board.Init (new Vector3 (Mathf.Clamp (viewport.x, 0.25f, 0.75f), Mathf.Clamp (viewport.y, 0.15f, 0.85f), 10f));
		board.SetMaterial ("Balloon" + footer);
		board.GetComponent<Text> ().text = Localize.GetTextMulti (key);
		board.AddFadeIn (0f, 0.25f);
		board.AddFadeOut (time - 0.5f, 0.5f);
		board.AddEnd (time);
	}

	static Vector2 Beside (Vector3 world)
	{
		Vector3 v = Camera.main.WorldToViewportPoint (world);
		return new Vector2 (v.x, v.y + 0.15f);
	}

	public static void BalloonSetup (Signboard board, string key, Vector3 pos, float time)
	{
		Balloon (board, key, Beside (pos), time);
	}

	public static void BalloonSetup (Signboard board, string key, Vector2 anchor, Vector3 pos, float time)
	{
		Balloon (board, key, anchor, time);
	}

	public static void BalloonSetup (Signboard board, string key, GameObject obj, float time)
	{
		Balloon (board, key, Beside (obj.transform.position), time);
	}

	public static void BalloonSetup (Signboard board, string key, Vector2 anchor, GameObject obj, float time)
	{
		Balloon (board, key, anchor, time);
	}

	//---- Dialog ----//
	static GameObject dialog;
	static GameObject keptDialog;
	static int pushed = -1;
	static Rect dialogArea = new Rect (0.1f, 0.25f, 0.8f, 0.5f);
	const float BUTTON_WIDTH = 240f;
	const float BUTTON_HEIGHT = 60f;

	public static bool IsDialog { get { return dialog != null; } }
	public static string dialogKey = string.Empty;

	public static void DialogSetup (string key, string text, string prefab, string[] buttons)
	{
		GameObject none = null;
		DialogSetup (key, ref none, text, prefab, buttons);
		keptDialog = null;
	}

	/// <summary>
	/// Opens the dialog kept in obj, building it into obj first when it is null. Each entry is a
	/// button except "-", a separator; a leading '{' or '@' takes the label from the language file,
	/// "(n)" gives the width and a trailing '|' ends the line.
	/// </summary>
	public static void DialogSetup (string key, ref GameObject obj, string text, string prefab, string[] buttons)
	{
		if (dialog != null) Close ();
		if (obj == null) {
			obj = new GameObject (prefab, typeof (RectTransform), typeof (Text));
			obj.GetComponent<Text> ().text = text;
			float x = 0, y = 0;
			int index = 0;
			foreach (string entry in buttons) {
				if (entry == "-") continue;
				string label = entry.TrimEnd ('|');
				float width;
				int open = label.LastIndexOf ('(');
				if (open > 0 && label.EndsWith (")") && float.TryParse (label.Substring (open + 1, label.Length - open - 2), out width)) {
					label = label.Substring (0, open);
				} else {
					width = BUTTON_WIDTH;
				}
				string name = label.TrimStart ('{', '@');
				if (name != label) label = Localize.GetText (name);

				GameObject button = new GameObject (name, typeof (RectTransform), typeof (Button));
				button.transform.parent = obj.transform;
				button.transform.localPosition = new Vector3 (x + width / 2, y, 0);
				((RectTransform)button.transform).sizeDelta = new Vector2 (width, BUTTON_HEIGHT);
				GameObject caption = new GameObject ("Label", typeof (RectTransform), typeof (Text));
				caption.transform.parent = button.transform;
				caption.GetComponent<Text> ().text = label;
				int number = index++;
				button.GetComponent<Button> ().onClick.AddListener (() => pushed = number);

				x += width;
				if (entry.EndsWith ("|")) {
					x = 0;
					y -= BUTTON_HEIGHT;
				}
			}
		} else {
			// A kept dialog reads its labels again, in the language of now.
			int index = 0;
			foreach (string entry in buttons) {
				if (entry == "-") continue;
				Transform button = obj.transform.GetChild (index++);
				if (entry [0] == '{' || entry [0] == '@') button.Find ("Label").GetComponent<Text> ().text = Localize.GetText (button.name);
			}
		}
		obj.SetActive (true);
		dialog = keptDialog = obj;
		dialogKey = key;
		pushed = -1;
	}

	static void Close ()
	{
		if (dialog == keptDialog) {
			dialog.SetActive (false);
		} else {
			Object.Destroy (dialog);
		}
		dialog = keptDialog = null;
		dialogKey = string.Empty;
	}

	/// <summary>
	/// "" while nothing is pressed; else the pressed button's index among the entries that are not
	/// separators, or "ScreenCancel" for a tap outside the dialog, and the dialog closes.
	/// </summary>
	public static string DialogUpdate ()
	{
		if (dialog == null) return string.Empty;
		string result = string.Empty;
		if (pushed >= 0) {
			result = pushed.ToString ();
		} else if (Input.GetMouseButtonUp (0) && !dialogArea.Contains (Camera.main.ScreenToViewportPoint (Input.mousePosition))) {
			result = "ScreenCancel";
		}
		if (result != string.Empty) Close ();
		return result;
	}

	public static string DialogUpdate (CornerButton button)
	{
		string result = DialogUpdate ();
		if (result != string.Empty) button.Release ();
		return result;
	}
}
