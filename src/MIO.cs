/*
 * The game's menus and its ways out to the store, the web and sharing: the system menu, the Moai
 * menu, the review request and the share of a text. Each address is opened with
 * Application.OpenURL.
 */
using UnityEngine;

public static class MIO
{
	public const string PRIVACY_POLICY_URL = "http://privacy.example/policy";
	public const string SHARE_URL = "https://twitter.com/intent/tweet?text=";
	const int REVIEW_INTERVAL = 5;

	/// <summary>
	/// The text that a share from the current screen would send.
	/// </summary>
	public static string tweetText = string.Empty;

	public static void ToSystemMenu ()
	{
		Game.quitButton.Push ();
		Sound.Play (Sound.SE.PAUSE);
		MUI.DialogSetup ("SystemMenu", Localize.GetText ("SystemMenu"), "MyDialog", new string[]{"{Quit", "{No(120)|"});
	}

	public static void ToTorvirioMenu (bool flgSound)
	{
		Game.moaiButton.Push ();
		if (flgSound) Sound.Play (Sound.SE.PAUSE);
		MUI.DialogSetup ("TorvirioMenu", Localize.GetText ("TorvirioMenu"), "MyDialog", new string[]{"{Language(200)|", "{Help(200)|", "{Review(200)|", "{PrivacyPolicy(200)|", "{GameCatalog(200)|"});
	}

	public static void Review ()
	{
		Sound.Play (Sound.SE.DECIDE);
		switch (Game.publishSite) {
		case "GOOGLE PLAY":
			Application.OpenURL ("market://details?id=" + Game.bundleId);
			break;
		case "APP STORE":
			Application.OpenURL ("itms-apps://itunes.apple.com/app/id" + Game.appleId);
			break;
		case "AMAZON":
			Application.OpenURL ("amzn://apps/android?asin=" + Game.ASIN);
			break;
		}
	}

	public static void PrivacyPolicy ()
	{
		Sound.Play (Sound.SE.DECIDE);
		Application.OpenURL (PRIVACY_POLICY_URL);
	}

	public static void GameCatalog ()
	{
		Sound.Play (Sound.SE.DECIDE);
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			Application.OpenURL (Game.SHORT_URL_ANDROID);
		} else if (Localize.language == SystemLanguage.Japanese) {
			Application.OpenURL (Game.SHORT_URL_IOS);
		} else {
			Application.OpenURL (Game.SHORT_URL_IOS_ENG);
		}
	}

	/// <summary>
	/// Counts the title openings and asks for a review every REVIEW_INTERVAL of them, or at once
	/// when forced, until the player has gone to review.
	/// </summary>
	public static void DispReviewDialog (bool force)
	{
		if (PlayerPrefs.GetInt ("Reviewed", 0) == 1) return;
		int count = PlayerPrefs.GetInt ("ReviewCount", 0) + 1;
		PlayerPrefs.SetInt ("ReviewCount", count);
		if (!force && count % REVIEW_INTERVAL != 0) return;
		MUI.DialogSetup ("Review", Localize.GetTextMulti ("ReviewRequest"), "MyDialog", new string[]{"{Review", "{Later(120)|"});
	}

	public static void ReviewInSwitch ()
	{
		switch (MUI.DialogUpdate ()) {
		case "0":
			PlayerPrefs.SetInt ("Reviewed", 1);
			PlayerPrefs.Save ();
			Review ();
			break;
		case "1":
		case "ScreenCancel":
			Sound.Play (Sound.SE.CANCEL);
			break;
		}
	}

	public static void TakeScreenShotWithShare (string text)
	{
		Application.OpenURL (SHARE_URL + System.Uri.EscapeDataString (text));
	}
}
