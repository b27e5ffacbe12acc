/*
 * The start: does the host's part of the scene and its prefabs, which are not written here.
 * It builds the objects the game looks up by name, the four canvases, and registers every
 * prefab and material the game loads (blank placeholder art), then hands over to the engine
 * stand-in's frame loop, fed by the console player on standard input.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Program builds the scene in a fixed order: named objects, then registered prefabs, then the Game
/// object and its canvases, then the frame loop.
/// </summary>
public static class Program
{
	static void Main ()
	{
		new GameObject ("Main Camera", typeof (Camera)).transform.position = new Vector3 (0, 5.25f, -10);
		new GameObject ("Cursor");
		new GameObject ("Field");
		new GameObject ("BG");
		Art (new GameObject ("BG_Title", typeof (Renderer)), "BG_Title");
		Art (new GameObject ("Deep", typeof (Renderer)), "Deep");
		new GameObject ("Ads", typeof (MyAdMob));
		// The floor is stretched eight units along x and sits half a unit below the origin.
		GameObject floor = new GameObject ("Floor");
		floor.transform.position = new Vector3 (0, -0.5f, 0);
		floor.transform.localScale = new Vector3 (8, 1, 1);

		// Registering here means every prefab and material path exists before the Game object is
		// built and before the frame loop starts.
		RegisterPrefabs ();

		// Game and MyTouch share one object.
		Game game = new GameObject ("Game", typeof (Game), typeof (MyTouch)).GetComponent<Game> ();
		// MyCanvas later reads button labels under the button name without its prefix:
		// "ButtonStartEasy" gives the key "StartEasy".
		game.TitleCanvas = Canvas ("Title", "ButtonStartEasy", "ButtonStartNormal", "ButtonStartHard", "ButtonHelp", "ButtonSetting", "Text_HighScoreEasy", "Text_HighScoreNormal", "Text_HighScoreHard");
		game.PlayCanvas = Canvas ("Play", "Text_Coins", "Text_Level");
		game.PauseCanvas = Canvas ("Pause", "ButtonGiveUp", "ButtonContinue");
		// "Button_Back" gives the key "Back". "RawImage_New" matches neither prefix, so it falls
		// through to a RawImage.
		game.ResultCanvas = Canvas ("Result", "PanelCoin/Text_Coin", "PanelLevel/Text_Level", "PanelScore/Text_Score", "RawImage_New", "Button_Back", "Button_Leaderboard", "Button_Share");

		// Run comes last, so it starts with every object above in place.
		Engine.Run (Console.In);
	}

	/// <summary>
	/// Art names the material after its art name and returns the same object, so calls can be
	/// chained, as with "BG_Title".
	/// </summary>
	static GameObject Art (GameObject obj, string name)
	{
		obj.GetComponent<Renderer> ().material = new Material (name);
		return obj;
	}

	static GameObject Ui (string name, Transform parent, params Type[] types)
	{
		// RectTransform always goes first and the given types follow it. For example, Ui("Label",
		// p, typeof(Text)) builds {RectTransform, Text}.
		Type[] all = new Type [types.Length + 1];
		all [0] = typeof (RectTransform);
		types.CopyTo (all, 1);
		GameObject obj = new GameObject (name, all);
		obj.transform.parent = parent;
		return obj;
	}

	/// <summary>
	/// A canvas with its children: "Button..." names get a Button with a label, "Text_..." a Text,
	/// "RawImage_..." a RawImage, and "Panel/Child" a panel with MyGuiEffect holding the child.
	/// </summary>
	static GameObject Canvas (string name, params string[] children)
	{
		GameObject canvas = new GameObject (name, typeof (RectTransform));
		foreach (string path in children) {
			Transform parent = canvas.transform;
			string child = path;
			// Only the first two segments are used. "PanelScore/Text_Score" gives a panel
			// "PanelScore" holding "Text_Score".
			if (path.Contains ("/")) {
				parent = Ui (path.Split ('/') [0], parent, typeof (MyGuiEffect)).transform;
				child = path.Split ('/') [1];
			}
			if (child.StartsWith ("Button")) {
				// The Text child is named "Label"; MyCanvas gathers every Text directly under a
				// button and fills it from the language file.
				Ui ("Label", Ui (child, parent, typeof (Button)).transform, typeof (Text));
			} else if (child.StartsWith ("Text_")) {
				Ui (child, parent, typeof (Text));
			} else {
				Ui (child, parent, typeof (RawImage));
			}
		}
		// MyCanvas is added after all the children exist, so its Awake, which runs ReAwake, finds
		// the buttons and labels.
		canvas.AddComponent<MyCanvas> ();
		return canvas;
	}

	/// <summary>A prefab of blank art under its Resources path, with the given tag and components.</summary>
	static GameObject Prefab (string path, string tag, params Type[] types)
	{
		// The object takes the last path segment as its name: "PreFab/Ball/Ninja" gives "Ninja". A
		// path with no slash gives -1 + 1 = 0, which keeps the whole path.
		GameObject obj = new GameObject (path.Substring (path.LastIndexOf ('/') + 1), types);
		obj.tag = tag;
		// Only objects with a Renderer get art, and their material is named after the full path.
		if (obj.GetComponent<Renderer> () != null) Art (obj, path);
		Resources.Register (path, obj);
		return obj;
	}

	static GameObject Part (GameObject parent, string name, params Type[] types)
	{
		GameObject obj = new GameObject (name, types);
		// A part's material is named after the part alone, such as "Eye".
		if (obj.GetComponent<Renderer> () != null) Art (obj, name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	static void RegisterPrefabs ()
	{
		// Every falling piece shares these components and the "Falls" tag, which MyTouch searches.
		Type[] piece = { typeof (Renderer), typeof (Rigidbody), typeof (Ball) };
		GameObject ninja = Prefab ("PreFab/Ball/Ninja", "Falls", piece);
		foreach (string part in new string[]{ "Eye", "Face", "Fur" }) Part (ninja, part, typeof (Renderer));
		// Fuse gets no types, so it has no Renderer or art; it only carries the Spark.
		Part (Part (Prefab ("PreFab/Ball/Bomb", "Falls", piece), "Fuse"), "Spark", typeof (ParticleSystem));
		foreach (string coin in new string[]{ "0001", "0005", "0010", "0100", "1000" }) {
			Prefab ("PreFab/Ball/Coin_" + coin, "Falls", piece);
			Prefab ("PreFab/Escape/CoinGet_" + coin, "Effect", typeof (Renderer), typeof (Escape)).GetComponent<Escape> ().type = "Coin";
			// Each coin value gets a Ball prefab, a CoinGet effect of type "Coin", and a material.
			Resources.Register ("Material/Ball/Coin_" + coin, new Material ("Coin_" + coin));
		}
		Prefab ("PreFab/Escape/EscapeBomb", "Effect", typeof (Renderer), typeof (Escape)).GetComponent<Escape> ().type = "Bomb";
		Prefab ("PreFab/Ball/NinjaIntro", "Effect", typeof (Renderer), typeof (Intro));
		Prefab ("PreFab/Shadow", "Untagged", typeof (Renderer));
		Prefab ("PreFab/HeadMark", "Untagged", typeof (Renderer));
		foreach (string name in Game.ninjaName) {
			foreach (string part in new string[]{ "Base", "Eye", "Face", "Fur", "Dead" }) {
				// Each ninja name gets five materials, for example "Material/Ninja/<name>/Base".
				Resources.Register ("Material/Ninja/" + name + "/" + part, new Material (name + "/" + part));
			}
		}

		foreach (string effect in new string[]{ "Touch", "Damage/BySword", "Damage/ByShuriken", "CountDown", "ExplodeShrink", "BombExplode", "BombIgnite", "ChainStart", "ChainSelected", "Slash", "Blood", "VanishFur", "VanishHead", "Bound", "Swap", "GetCoin", "Gui/ResultDisp", "Gui/NewRecord" }) {
			Prefab ("Particle/" + effect, "Effect", typeof (ParticleSystem));
		}
		for (int i = 1; i <= 9; i++) Prefab ("Particle/CountDown/Count_" + i, "Effect", typeof (ParticleSystem));

		// Signboard reads its Text in Awake and its Renderer in SetMaterial, so both are added
		// here.
		Prefab ("PreFab/Signboard/Signboard_XY", "Untagged", typeof (Renderer), typeof (Text), typeof (Signboard));
		foreach (string corner in new string[]{ "Quit", "Moai", "MenuUl", "HelpUr" }) {
			// CornerButton looks up its Button in Awake, so the Button comes with it.
			Prefab ("PreFab/CornerButton/" + corner, "Untagged", typeof (RectTransform), typeof (Button), typeof (CornerButton));
		}
		Prefab ("PreFab/Indicator/Tap", "Untagged", typeof (Indicator));
		Prefab ("PreFab/Popup/Combo", "Combo", typeof (RectTransform), typeof (Text), typeof (Popup));
		Prefab ("PreFab/Popup/ComboPraise", "Untagged", typeof (RectTransform), typeof (Text), typeof (Popup));
	}
}
