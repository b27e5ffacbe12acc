// The rules the jobs rest on, run inside the test on the game's own classes and the engine
// stand-in's frame loop. One class, so its tests never share the engine at once.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// This runs once before the class's first test, so all its tests share this one camera object.
	/// </summary>
	static RuleTests ()
	{
		new GameObject ("Main Camera", typeof (Camera)).transform.position = new Vector3 (0, 5, -10);
	}

	/// <summary>
	/// Invokes onClick on every direct child whose name equals label; no match does nothing. The
	/// result is read afterwards through DialogUpdate.
	/// </summary>
	static void Press (GameObject dialog, string label)
	{
		for (int i = 0; i < dialog.transform.childCount; i++) {
			Transform t = dialog.transform.GetChild (i);
			if (t.name == label) t.gameObject.GetComponent<Button> ().onClick.Invoke ();
		}
	}

	[Fact]
	public void DialogResultsCountButtonsNotSeparators ()
	{
		GameObject menu = null;
		string[] buttons = { "English", "日本語(80)|", "-", "Español", "Français(80)|", "-", "Indonesia", "中文(简体)(80)|", "-", "中文(繁體)", "한국어(80)|", "-", "@Cancel(80)|" };
		MUI.DialogSetup ("Language", ref menu, string.Empty, "MyDialog", buttons);
		Assert.True (MUI.IsDialog);
		Assert.Equal ("Language", MUI.dialogKey);
		Assert.Equal (string.Empty, MUI.DialogUpdate ());
		Press (menu, "Indonesia");
		// Separators "-" take no index: English 0, 日本語 1, Español 2, Français 3, Indonesia 4.
		// Counting on, Cancel is 8, and it is found by the bare name "Cancel".
		Assert.Equal ("4", MUI.DialogUpdate ());
		Assert.False (MUI.IsDialog);

		MUI.DialogSetup ("Language", ref menu, string.Empty, "MyDialog", buttons);
		Press (menu, "Cancel");
		Assert.Equal ("8", MUI.DialogUpdate ());
	}

	[Fact]
	public void ASignboardsPeriodHoldsFromItsTimeUntilTheNextInit ()
	{
		Signboard board = Object.Instantiate (new GameObject ("Board", typeof (Renderer), typeof (Text), typeof (Signboard))).GetComponent<Signboard> ();
		board.Init (new Vector3 (0.5f, 0.5f, 10));
		board.AddPeriod (1f);
		board.AddEnd (2f);
		// Period at 1 s, end at 2 s: false at 0.9 s, true at 1.1 s, and at 2.1 s the board is
		// inactive but the period still holds until Init.
		Engine.Do ("wait 0.9");
		Assert.False (board.IsPeriod);
		Engine.Do ("wait 0.2");
		Assert.True (board.IsPeriod);
		Engine.Do ("wait 1");
		Assert.False (board.gameObject.activeSelf);
		Assert.True (board.IsPeriod);
		board.Init ();
		Assert.False (board.IsPeriod);
	}

	[Fact]
	public void RandomCardsAreDistinctAndInRange ()
	{
		int[] cards = Mathm.GetRandomCard (0, 9, 3);
		Assert.Equal (3, cards.Distinct ().Count ());
		Assert.All (cards, c => Assert.InRange (c, 0, 9));
		// Three cards drawn from 4 to 6 must be all three values, which proves both bounds are
		// inclusive.
		Assert.Equal (new[]{ 4, 5, 6 }, Mathm.GetRandomCard (4, 6, 3).OrderBy (c => c));
	}
}
