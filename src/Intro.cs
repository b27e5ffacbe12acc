/*
 * One ninja of the title's intro: it waits its turn by slot, runs across the screen in its
 * colour and goes; it waits while help is open. When the last of them has gone, the title moves
 * on to its advertise step.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
	const float SPEED = 4f;
	const float DELAY = 0.5f;
	const float EDGE = 5f;
	static int running;
	float wait;

	public void SetUp (int color, int slot)
	{
		GetComponent<Renderer> ().material = Game.PfMatNinja [color, 0];
		transform.position = new Vector3 (-EDGE, 2f + slot * 2.5f, 0f);
		wait = slot * DELAY;
		running++;
	}

	void Update ()
	{
		if (Game.scene == Game.SCENE.HELP) return;
		if (Game.scene != Game.SCENE.TITLE) {
			Destroy (gameObject);
			return;
		}
		wait -= Time.deltaTime;
		if (wait > 0) return;
		transform.position += new Vector3 (SPEED * Time.deltaTime, 0f, 0f);
		if (transform.position.x > EDGE) Destroy (gameObject);
	}

	void OnDestroy ()
	{
		running--;
		if (running == 0 && Game.scene == Game.SCENE.TITLE && Game.subScene == Game.SCENE.INTRO) Game.ToTitle_Advertise ();
	}
}
