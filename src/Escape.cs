/*
 * Flings an object away with a random sideways and upward speed, a fixed spin per frame and a
 * steady growth, pulling it down at 10 units per second squared. Its tint alpha fades from 1 to 0
 * over about 1.18 seconds (1 / 0.85), and then it is destroyed, or sooner if it drops below y -5.
 * When type is "Coin", a coin particle effect is attached at start.
 */
using UnityEngine;

public class Escape : MonoBehaviour
{
	public string type;

	const float DOWN_POWER = 10.0f;
	private Vector2 speed;
	private float roll;
	private float zoom;

	const float FADE_SPEED = 0.85f;
	private float fadeCount;

	private Renderer cmpRen;

	//===========================================================
	// 獲得後に落下
	//===========================================================
	private void Awake ()
	{
		cmpRen = GetComponent<Renderer> ();
	}

	private void Start ()
	{
		speed = new Vector2 (
			  UnityEngine.Random.Range (-1.5f, 1.5f)
			, UnityEngine.Random.Range (2.0f, 6.0f)
		);
		roll = UnityEngine.Random.Range (-2.5f, 2.5f);
		// Growth in scale per second; the range is nearly constant at about 1.
		zoom = UnityEngine.Random.Range (1.0f, 1.001f);

		if (type == "Coin")
		{
			GameObject obj = Instantiate (Game.PfPrtGetCoin);
			obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -3.0f);
			obj.transform.parent = this.gameObject.transform;
		}
	}

	private void Update ()
	{
		//--------------------------------------------------------------
		// 画面外に落ちたら削除
		if (this.gameObject.transform.position.y < -5.0f)
		{
			Destroy (this.gameObject);
			return;
		}

		this.transform.position = new Vector3 (
			  this.transform.position.x + speed.x * UnityEngine.Time.deltaTime
			, this.transform.position.y + speed.y * UnityEngine.Time.deltaTime
			, this.transform.position.z - 0.0001f * UnityEngine.Time.deltaTime
		);

		// roll is applied per frame without deltaTime, so the spin speed follows the frame rate.
		this.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), roll);
		this.transform.localScale = new Vector3 (
			  this.transform.localScale.x + zoom * UnityEngine.Time.deltaTime
			, this.transform.localScale.y + zoom * UnityEngine.Time.deltaTime
			, 1.0f
		);

		// Gravity lowers the vertical speed, so the upward start turns into a fall.
		speed = new Vector2 (speed.x, speed.y - DOWN_POWER * UnityEngine.Time.deltaTime);

		// 透過
		fadeCount += Time.deltaTime * FADE_SPEED;
		float a = Mathf.Lerp (1.0f, 0.0f, fadeCount);
		cmpRen.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, a));

		if (1 <= fadeCount)
		{
			Destroy (this.gameObject);
		}
			
	}

	// The tint made the renderer's material its own copy, so it goes with the object.
	private void OnDestroy ()
	{
		Destroy (cmpRen.material);
	}
}
