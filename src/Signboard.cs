/*
 * A board that plays a timeline: Init places it, the Add calls schedule what it does at which
 * second (fade, sound, zoom, rotate, move, period, end), and Update plays them frame by frame.
 * Its Text shows the name of its art, or the text a balloon puts there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Signboard : MonoBehaviour
{
	enum ACT { FADE_IN, FADE_OUT, SOUND, ZOOM, ROTATE, MOVE, PERIOD, END }

	class Step
	{
		public ACT act;
		public float start, length;
		public Vector3 to, from;
		public Game.SE se;
		public bool begun;
	}

	List<Step> steps = new List<Step> ();
	float time;
	Text text;

	/// <summary>True once the time given to AddPeriod has passed, until the next Init.</summary>
	public bool IsPeriod { get; private set; }

	void Awake ()
	{
		text = GetComponent<Text> ();
		gameObject.SetActive (false);
	}

	public void Init ()
	{
		steps.Clear ();
		time = 0f;
		IsPeriod = false;
		transform.localScale = Vector3.one;
		transform.localEulerAngles = Vector3.zero;
		gameObject.SetActive (false);
	}

	public void Init (Vector3 viewport)
	{
		Init ();
		transform.position = Camera.main.ViewportToWorldPoint (viewport);
		gameObject.SetActive (true);
	}

	public void Disable ()
	{
		gameObject.SetActive (false);
	}

	public void SetMaterial (string name)
	{
		GetComponent<Renderer> ().material = Resources.Load<Material> ("Material/Signboard/" + name);
		text.text = name;
	}

	/// <summary>Scales the board to the given share of the screen's width.</summary>
	public void SetScaleFitX (float rate)
	{
		float width = Camera.main.ViewportToWorldPoint (Vector3.one).x - Camera.main.ViewportToWorldPoint (Vector3.zero).x;
		transform.localScale = Vector3.one * width * rate;
	}

	void Add (ACT act, float start, float length, Vector3 to)
	{
		steps.Add (new Step { act = act, start = start, length = length, to = to });
	}

	public void AddFadeIn (float start, float length) { Add (ACT.FADE_IN, start, length, Vector3.zero); }
	public void AddFadeOut (float start, float length) { Add (ACT.FADE_OUT, start, length, Vector3.zero); }
	public void AddZoom (float start, float length, Vector3 scale) { Add (ACT.ZOOM, start, length, scale); }
	public void AddRotate (float start, float length, Vector3 angles) { Add (ACT.ROTATE, start, length, angles); }
	public void AddMove (float start, float length, Vector3 viewport) { Add (ACT.MOVE, start, length, viewport); }
	public void AddPeriod (float start) { Add (ACT.PERIOD, start, 0f, Vector3.zero); }
	public void AddEnd (float start) { Add (ACT.END, start, 0f, Vector3.zero); }
	public void AddSound (float start, Game.SE se)
	{
		Add (ACT.SOUND, start, 0f, Vector3.zero);
		steps [steps.Count - 1].se = se;
	}

	void Update ()
	{
		time += Time.deltaTime;
		foreach (Step s in steps.ToArray ()) {
			if (time < s.start) continue;
			float rate = (s.length > 0) ? Mathf.Clamp01 ((time - s.start) / s.length) : 1f;
			if (!s.begun) {
				s.begun = true;
				if (s.act == ACT.ZOOM) s.from = transform.localScale;
				if (s.act == ACT.ROTATE) s.from = transform.localEulerAngles;
				if (s.act == ACT.MOVE) s.from = transform.position;
				if (s.act == ACT.SOUND) Sound.Play (s.se);
			}
			switch (s.act) {
			case ACT.FADE_IN:
				SetAlpha (rate);
				break;
			case ACT.FADE_OUT:
				SetAlpha (1f - rate);
				break;
			case ACT.ZOOM:
				transform.localScale = s.from + (Vector3.Scale (s.from, s.to) - s.from) * rate;
				break;
			case ACT.ROTATE:
				transform.localEulerAngles = s.from + s.to * rate;
				break;
			case ACT.MOVE:
				transform.position = s.from + (Camera.main.ViewportToWorldPoint (s.to) - s.from) * rate;
				break;
			case ACT.PERIOD:
				IsPeriod = true;
				break;
			case ACT.END:
				gameObject.SetActive (false);
				return;
			}
		}
	}

	void SetAlpha (float alpha)
	{
		Color c = text.color;
		text.color = new Color (c.r, c.g, c.b, alpha);
	}
}
