/*
 * Reads the pointer after the game and before the pieces each frame: selectedGameObject is the
 * falling piece under the held pointer, else null. Touches are ignored while Game.touchLock runs down.
 */
using UnityEngine;

public class MyTouch : MonoBehaviour
{
	public static GameObject selectedGameObject;

	void Update ()
	{
		selectedGameObject = null;
		if (Game.touchLock > 0) {
			Game.touchLock -= Time.deltaTime;
			return;
		}
		if (!Input.GetMouseButton (0)) return;
		Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float nearest = float.MaxValue;
		foreach (GameObject piece in GameObject.FindGameObjectsWithTag ("Falls")) {
			Vector3 d = piece.transform.position - point;
			float distance = Mathf.Sqrt (d.x * d.x + d.y * d.y);
			if (distance <= Mathf.Abs (piece.transform.lossyScale.x) / 2f && distance < nearest) {
				nearest = distance;
				selectedGameObject = piece;
			}
		}
	}
}
