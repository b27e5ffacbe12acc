/*
 * A button in a corner of the screen. Game asks it every frame whether it is shown; a press
 * pushes it (it can't be pressed again) and is answered once, and Release or being hidden lets
 * it go.
 */
using UnityEngine;
using UnityEngine.UI;

public class CornerButton : MonoBehaviour
{
	Button button;
	bool pressed;

	void Awake ()
	{
		button = GetComponent<Button> ();
		button.onClick.AddListener (() => {
			if (MUI.IsDialog) return;
			pressed = true;
			Push ();
		});
	}

	/// <summary>Shows the button while active and answers true once after a press.</summary>
	public bool CallEveryFrame (bool active)
	{
		gameObject.SetActive (active);
		if (!active) {
			pressed = false;
			Release ();
			return false;
		}
		if (!pressed) return false;
		pressed = false;
		return true;
	}

	public void Push ()
	{
		button.interactable = false;
	}

	public void Release ()
	{
		button.interactable = true;
	}
}
