/*
 * A short text on the screen, such as the combo count: it rises for a moment and goes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
	const float LIFE = 1f;
	const float RISE = 0.05f;
	float time;
	Vector3 viewport;

	/// <summary>Shows the text at a viewport position.</summary>
	public void Set (Vector2 pos, string text)
	{
		GetComponent<Text> ().text = text;
		viewport = new Vector3 (pos.x, pos.y, -Camera.main.transform.position.z);
		transform.position = Camera.main.ViewportToWorldPoint (viewport);
	}

	void Update ()
	{
		time += Time.deltaTime;
		transform.position = Camera.main.ViewportToWorldPoint (viewport + new Vector3 (0f, RISE * time / LIFE, 0f));
		if (time >= LIFE) Destroy (gameObject);
	}
}
