/*
 * Makes a panel of the UI shake and swell for a moment by its scale.
 */
using UnityEngine;

public class MyGuiEffect : MonoBehaviour
{
	float viblateTime, viblateLength;
	Vector2 viblateScale;
	float bubbleTime, bubbleLength, bubbleSize, bubbleDelay;
	int bubbleCount;
	bool flip;

	/// <summary>Shakes the scale between 1 and the given scale, dying away over the time.</summary>
	public void Viblate (float time, Vector2 scale)
	{
		viblateTime = 0f;
		viblateLength = time;
		viblateScale = scale;
	}

	/// <summary>After the delay, swells count times over the time, by a tenth of the size each.</summary>
	public void Bubble (float time, float size, float delay, int count)
	{
		bubbleTime = 0f;
		bubbleLength = time;
		bubbleSize = size;
		bubbleDelay = delay;
		bubbleCount = count;
	}

	void Update ()
	{
		Vector3 scale = Vector3.one;
		if (viblateTime < viblateLength) {
			viblateTime += Time.deltaTime;
			float rate = 1f - Mathf.Clamp01 (viblateTime / viblateLength);
			flip = !flip;
			float side = flip ? rate : -rate;
			scale = new Vector3 (1f + (viblateScale.x - 1f) * side, 1f + (viblateScale.y - 1f) * side, 1f);
		}
		if (bubbleTime < bubbleDelay + bubbleLength) {
			bubbleTime += Time.deltaTime;
			float rate = Mathf.Clamp01 ((bubbleTime - bubbleDelay) / bubbleLength);
			scale *= 1f + 0.1f * bubbleSize * Mathf.Abs (Mathf.Sin (Mathf.PI * bubbleCount * rate));
		}
		transform.localScale = scale;
	}
}
