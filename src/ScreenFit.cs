/*
 * Fits the camera to a box of the world, whatever the screen's shape, and stretches the named
 * background over the whole screen.
 */
using UnityEngine;

public static class ScreenFit
{
	public static void Setup (Vector3 min, Vector3 max, string background)
	{
		Camera camera = Camera.main;
		float aspect = (float)Screen.width / Screen.height;
		camera.orthographicSize = Mathf.Max ((max.y - min.y) / 2f, (max.x - min.x) / aspect / 2f);
		camera.transform.position = new Vector3 ((min.x + max.x) / 2f, (min.y + max.y) / 2f, camera.transform.position.z);

		Transform bg = GameObject.Find (background).transform;
		bg.position = new Vector3 (camera.transform.position.x, camera.transform.position.y, bg.position.z);
		bg.localScale = new Vector3 (camera.orthographicSize * 2f * aspect, camera.orthographicSize * 2f, 1f);
	}
}
