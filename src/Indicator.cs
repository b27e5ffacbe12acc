/*
 * A sign that points the player at a place on the screen, such as where to tap.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
	/// <summary>Places it at a viewport position, sized as a share of the screen's height, and hides it.</summary>
	public void SetUp (Vector2 viewport, float size)
	{
		transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (viewport.x, viewport.y, -Camera.main.transform.position.z));
		transform.localScale = Vector3.one * size * Camera.main.orthographicSize * 2f;
		SetActive (false);
	}

	public void SetActive (bool active)
	{
		enabled = active;
		gameObject.SetActive (active);
	}
}
