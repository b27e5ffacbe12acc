// One test a job of the design's list, played through the console player from the start.
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test starts a fresh game process through Player.Play and reads what it prints. Each show's
/// listing ends with "---", so Split("---")[i] is the i-th show. Runs share saved state only
/// through a prefs file passed in on purpose.
/// </summary>
public class JobTests
{
	/// <summary>An Easy game with its first two hints (ninja, bomb) dismissed; seed 1 lays reds at the bottom.</summary>
	const string READY = "wait 0.5;click StartEasy;wait 12;tap 240 400;wait 7;tap 240 400;wait 0.5;";
	/// <summary>
	/// AChainOfThreeStrikesThemAndCollectsCoins hears exactly three Slash sounds from this path. So
	/// under seed 1 these three points lie on three pieces of one colour.
	/// </summary>
	const string CHAIN = "down 177 86;move 153 157;move 232 151;up;";
	/// <summary>
	/// A press held 0.1 s at one point. The tests expect ExplodeBomb afterwards, so under seed 1
	/// this point is on a bomb.
	/// </summary>
	const string TOUCH_BOMB = "down 36 243;wait 0.1;up;";

	[Fact]
	public void StartOpensTheTitleWithHighScoresAndMusic ()
	{
		// The run is on a fresh prefs file, so the Easy high score shown is 0.
		string output = Player.Play ("wait 1;show");
		Assert.Contains ("play Sound/BGM/Title (loop)", output);
		Assert.Contains ("text Text_HighScoreEasy: 0 pts", output);
		Assert.Contains ("button ButtonStartHard \"Hard\" [on]", output);
	}

	[Fact]
	public void IntroNinjasRunThenTheTitleAdvertises ()
	{
		string output = Player.Play ("wait 8");
		int hidden = output.IndexOf ("ads: banner hidden");
		// Checking hidden > 0 proves output came before the hide. The last "shown" must then
		// follow it.
		Assert.True (hidden > 0);
		Assert.True (output.LastIndexOf ("ads: banner shown") > hidden);
	}

	[Fact]
	public void StartingAGameShowsTheBannerCoinsAndLevel ()
	{
		string output = Player.Play ("wait 0.5;click StartNormal;wait 0.6;show");
		Assert.Contains ("text Signboard_XY: GameStart(Eng)", output);
		Assert.Contains ("text Text_Coins: ●0", output);
		Assert.Contains ("text Text_Level: R.6", output);
		Assert.Contains ("sound Sound/SE/StageStart", output);
	}

	[Fact]
	public void PiecesDropInTheLevelsColoursOnlyAfterTheBanner ()
	{
		// At 0.9 s after StartEasy no piece is listed yet. READY's longer waits let the drop
		// begin.
		Assert.DoesNotContain ("piece", Player.Play ("wait 0.5;click StartEasy;wait 0.9;show"));
		string show = Player.LastShow (Player.Play (READY + "show"));
		Assert.Matches ("piece Ball\\(", show);
		Assert.Matches ("piece Bomb", show);
		// The negative lookahead fails on any piece line other than a red, green or blue Ball or a
		// Bomb.
		Assert.DoesNotMatch ("piece (?!Ball\\((Red|Green|Blue)\\)|Bomb)", show);
	}

	[Fact]
	public void AChainOfThreeStrikesThemAndCollectsCoins ()
	{
		string output = Player.Play (READY + CHAIN + "wait 3;show");
		Assert.Contains ("sound Sound/SE/Erasure", output);
		// Exactly three Slash sounds are expected: one per struck piece.
		Assert.Equal (3, Regex.Matches (output, "sound Sound/SE/Slash").Count);
		Assert.Contains ("sound Sound/SE/Coin/Coin_Small", output);
		// LastShow limits the check to the final listing, so the earlier 0-coin line cannot
		// satisfy it.
		Assert.Matches ("text Text_Coins: ●[1-9]", Player.LastShow (output));
		// Seed 5: three greens struck on the pile leave their coins there until the reds below go.
		string[] pile = Player.Play (READY + "down 123 143;wait 0.05;move 187 144;wait 0.05;move 58 159;wait 0.05;up;wait 0.6;show;wait 5;tap 240 400;wait 3;"
			+ "down 103 85;wait 0.05;move 164 86;wait 0.05;move 37 92;wait 0.05;up;wait 6;tap 240 400;wait 6;show", seed: 5).Split ("---");
		// pile[0] is output up to the first show, while the struck coins still sit on the pile.
		// pile[1] is the second show, after the second chain clears the reds below, with 6 coins
		// collected.
		Assert.Contains ("text Text_Coins: ●0", pile [0]);
		Assert.Contains ("text Signboard_XY: Coins reach the floor / to be collected.", pile [0]);
		Assert.Contains ("text Text_Coins: ●6", pile [1]);
	}

	[Fact]
	public void AShortChainCancelsWithTheCantKillHint ()
	{
		// Releasing after only the first two points of CHAIN gives a chain of two, which cancels
		// instead of striking.
		string output = Player.Play (READY + "down 177 86;move 153 157;up;wait 0.5;show");
		Assert.Contains ("sound Sound/System/CANCEL", output);
		Assert.Contains ("text Signboard_XY: Chain 3 or more / of one colour.", output);
		Assert.DoesNotContain ("Erasure", output);
	}

	[Fact]
	public void DraggingOneNinjaOntoAnotherColourSwapsThem ()
	{
		// The asserts trace a swap: red started at 177 86 and green at 108 92. After the drag from
		// one to the other, each sits where the other was.
		string output = Player.Play (READY + "down 177 86;wait 0.1;move 108 92;wait 0.1;up;wait 0.5;show");
		Assert.Contains ("sound Sound/SE/Swap", output);
		Assert.Contains ("piece Ball(Red) at 108 92", output);
		Assert.Contains ("piece Ball(Green) at 177 86", output);
	}

	[Fact]
	public void TouchingABombEndsTheGameWithTheResult ()
	{
		// The 14 s wait covers the explosion and the result screen. Leaderboard and Share then
		// log, and Back returns to the title.
		string output = Player.Play (READY + TOUCH_BOMB + "wait 14;show;click Leaderboard;click Share;click Back;wait 0.1;show");
		Assert.Contains ("sound Sound/SE/ExplodeBomb", output);
		Assert.Contains ("sound Sound/SE/GameOverStartBeep", output);
		Assert.Contains ("text Text_Coin: 0 coins", output);
		// Easy starts at rank 3, the same rank RuleTests-free runs show in Japanese as 3段.
		Assert.Contains ("text Text_Level: 3 rank", output);
		Assert.Contains ("text Text_Score: 0 pts", output);
		Assert.Contains ("ranking: reported 0 to LEADERBOARD_EASY_ID", output);
		Assert.Contains ("ranking: leaderboard LEADERBOARD_EASY_ID best 0", output);
		Assert.Contains ("open url: https://twitter.com/intent/tweet?text=I%20scored%200%20in%20Chain%20Ninja%21", output);
		Assert.Contains ("button ButtonStartEasy", Player.LastShow (output));
	}

	[Fact]
	public void TheLKeyRaisesTheRankWithItsBanner ()
	{
		// One L press raises Easy's starting rank 3 to 4, as both the achievement id and the R.4
		// text show.
		string output = Player.Play (READY + "key L;wait 0.1;show");
		Assert.Contains ("ranking: achievement ACHIEVEMENT_LEVEL_04_ID 100%", output);
		Assert.Contains ("text Signboard_XY: RankUp(Eng)", output);
		Assert.Contains ("text Text_Level: R.4", Player.LastShow (output));
	}

	[Fact]
	public void PauseContinuesOrGivesUpToTheTitle ()
	{
		string output = Player.Play (READY + "click MenuUl;show;click Continue;show;wait 0.1;click MenuUl;click GiveUp;show;click Yes;wait 0.1;show");
		string[] shows = output.Split ("---");
		// The shows are, in order: the pause menu, after Continue, the give-up dialog, and the
		// title after Yes.
		Assert.Contains ("button ButtonContinue \"Continue\" [on]", shows [0]);
		Assert.DoesNotContain ("ButtonContinue", shows [1]);
		Assert.Contains ("text MyDialog: Give up this game?", shows [2]);
		Assert.Contains ("button ButtonStartEasy", shows [3]);
	}

	[Fact]
	public void HelpOpensFromTheTitleAndFromPlayAndGoesBack ()
	{
		string output = Player.Play ("wait 1.5;click Help;show;click Close;show;wait 8;show;" + "click StartEasy;wait 2;click HelpUr;show;click Close;wait 0.1;show");
		string[] shows = output.Split ("---");
		Assert.Contains ("button Close \"Close\" [on]", shows [0]);
		Assert.Contains ("button ButtonStartEasy", shows [1]);
		// shows[2] follows 8 s on the title, long enough for the intro to end and the banner to
		// return.
		Assert.Contains ("ads: banner shown", shows [2]);
		Assert.Contains ("button Close \"Close\" [on]", shows [3]);
		// After closing help opened in play, the play screen's help button is back and no Close
		// button remains.
		Assert.Contains ("button HelpUr \"\" [on]", shows [4]);
		Assert.DoesNotContain ("Close", shows [4]);
	}

	[Fact]
	public void RecordsAndHintsSurviveARestartAndHintsCanBeReset ()
	{
		string prefs = Player.NewPrefs ();
		string result = Player.Play (READY + CHAIN + "wait 3;" + TOUCH_BOMB + "wait 14;show;click Share;click Back;wait 0.1", prefs);
		int coins = int.Parse (Regex.Match (result, "text Text_Coin: (\\d+) coins").Groups [1].Value);
		// The score must equal three times the coins, and the share link must carry that score
		// between %20 separators.
		Assert.Contains ("text Text_Score: " + coins * 3 + " pts", result);
		Assert.Contains ("Chain%20Ninja", result);
		Assert.Contains ("%20" + coins * 3 + "%20", result);
		// A second run on the same prefs keeps that score as the Easy high score. Setting then Yes
		// resets hints, after which the button prints [off], and it still does in a third run.
		string output = Player.Play ("wait 0.5;show;click Setting;show;click Yes;wait 0.1;show", prefs);
		string[] shows = output.Split ("---");
		Assert.Contains ("text Text_HighScoreEasy: " + coins * 3 + " pts", shows [0]);
		Assert.Contains ("button ButtonSetting \"Reset hints\" [on]", shows [0]);
		Assert.Contains ("text MyDialog: Show all hints again?", shows [1]);
		Assert.Contains ("button ButtonSetting \"Reset hints\" [off]", shows [2]);
		Assert.Contains ("button ButtonSetting \"Reset hints\" [off]", Player.Play ("wait 0.5;show", prefs));
	}

	[Fact]
	public void TheLanguageMenuChangesTheTitleAndIsKept ()
	{
		string prefs = Player.NewPrefs ();
		// After switching to Japanese, the Moai menu's Language entry is clicked by its new label
		// 言語.
		string output = Player.Play ("wait 0.5;click Moai;click Language;show;click 日本語;wait 0.1;show;click Moai;click 言語;show", prefs);
		string[] shows = output.Split ("---");
		Assert.Contains ("button Cancel \"Cancel\" [on]", shows [0]);
		Assert.Contains ("button ButtonStartEasy \"かんたん\" [on]", shows [1]);
		Assert.Contains ("button Cancel \"キャンセル\" [on]", shows [2]);
		string game = Player.Play ("wait 0.5;show;click StartEasy;wait 0.1;show", prefs);
		Assert.Contains ("button ButtonStartEasy \"かんたん\" [on]", game);
		// The coin and rank units follow the kept language in the next run.
		Assert.Contains ("text Text_Coins: 0両", game);
		Assert.Contains ("text Text_Level: 3段", game);
	}

	[Fact]
	public void TheSystemMenuQuitsOnQuitAndReturnsOnNoOrATapOutside ()
	{
		string output = Player.Play ("wait 0.5;key Escape;show;click No;show;key Escape;tap 240 400;show;tap 5 5;show;click Quit;click Quit;wait 2;show");
		string[] shows = output.Split ("---");
		// shows[0] has the quit dialog opened by Escape; No closes it. A tap at 240 400 leaves the
		// dialog open (shows[2]), while a tap at 5 5 closes it (shows[3]).
		Assert.Contains ("text MyDialog: Quit the game?", shows [0]);
		Assert.Contains ("button Quit \"\" [on]", shows [1]);
		Assert.Contains ("text MyDialog", shows [2]);
		Assert.DoesNotContain ("text MyDialog", shows [3]);
		Assert.EndsWith ("quit\n", output);
	}

	[Fact]
	public void TheMoaiMenuOpensHelpReviewPrivacyAndCatalog ()
	{
		string output = Player.Play ("wait 0.5;click Moai;click Help;show;click Close;wait 0.1;show;click Moai;click Review;click Moai;click Privacy policy;click Moai;click More games");
		string[] shows = output.Split ("---");
		Assert.Contains ("button Close \"Close\" [on]", shows [0]);
		Assert.Contains ("button ButtonStartEasy", shows [1]);
		Assert.DoesNotContain ("Close", shows [1]);
		Assert.Contains ("open url: market://details?id=com.dradelix.ninja", output);
		Assert.Contains ("open url: http://privacy.example/policy", output);
		Assert.Contains ("open url: http://short.example/android", output);
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesOneNotificationFourToSevenDaysAhead ()
	{
		string output = Player.Play ("wait 0.5;background;show;wait 0.5");
		// Only the part up to the first show is searched, so the notification must be logged on
		// going to the background.
		Match m = Regex.Match (output.Split ("---") [0], "notify: #0 at (\\S+ \\S+) \"The ninjas are waiting\"");
		Assert.True (m.Success);
		System.DateTime time = System.DateTime.Parse (m.Groups [1].Value);
		// The 3–8 day range loosens the four-to-seven-day window. The test allows 8–20 for the
		// hour.
		Assert.InRange ((time - System.DateTime.Now).TotalDays, 3, 8);
		Assert.InRange (time.Hour, 8, 20);
		Assert.Single (Regex.Matches (output, "notify:"));
	}

	[Fact]
	public void ALongerChainPaysMoreAndEarnsPraise ()
	{
		// The fifth piece, on the floor, pays the middle coin; the coin hint is dismissed on the way.
		string output = Player.Play (READY + "down 153 157;wait 0.05;move 232 151;wait 0.05;move 304 175;wait 0.05;move 239 86;wait 0.05;move 177 86;wait 0.05;up;wait 6;tap 240 400;wait 4;show");
		Assert.Contains ("sound Sound/SE/Coin/Coin_Middle", output);
		Assert.Contains ("sound Sound/SE/Combo/0_Good", output);
		Assert.Contains ("text Text_Coins: ●8", Player.LastShow (output));
	}

	[Fact]
	public void RanksStopAtTen ()
	{
		// Nine presses from rank 3 would pass 10. The single LEVEL_10 report and R.10 show the
		// rank stops there: 3 + 7 = 10, and the last two presses do nothing.
		string output = Player.Play (READY + string.Concat (System.Linq.Enumerable.Repeat ("key L;wait 0.1;", 9)) + "show");
		Assert.Contains ("ACHIEVEMENT_LEVEL_10_ID", output);
		Assert.Single (Regex.Matches (output, "ACHIEVEMENT_LEVEL_10_ID"));
		Assert.Contains ("text Text_Level: R.10", Player.LastShow (output));

		// Past 30 seconds at rank 10, the space a head's strike clears is filled by new drops.
		output = Player.Play ("wait 0.5;click StartEasy;wait 1;" + string.Concat (System.Linq.Enumerable.Repeat ("key L;wait 0.1;", 7))
			+ string.Concat (System.Linq.Enumerable.Repeat ("wait 1;tap 240 400;", 55))
			+ "down 255 799;wait 0.05;move 188 821;wait 0.05;move 135 868;wait 0.05;up;wait 6;tap 240 400;wait 1;show;wait 1.5;show");
		string[] shows = output.Split ("---");
		Assert.Contains ("sound Sound/SE/EnemyDeadHead", shows [0]);
		// The second show, 1.5 s after the first, must list more Ball pieces, proving the space
		// was refilled.
		Assert.True (Regex.Matches (shows [1], "piece Ball").Count > Regex.Matches (shows [0], "piece Ball").Count);
	}

	[Fact]
	public void AHeadTakesEveryNinjaOfItsColourWithIt ()
	{
		// Hard dismisses four hints before play, where READY dismisses two.
		string hard = "wait 0.5;click StartHard;wait 12;tap 240 400;wait 7;tap 240 400;wait 7;tap 240 400;wait 7;tap 240 400;wait 0.5;";
		Assert.Contains ("piece Ball(Yellow) at 99 210 HeadMark", Player.Play (hard + "show"));
		string output = Player.Play (hard + "down 99 210;wait 0.05;move 357 209;wait 0.05;move 42 324;wait 0.05;up;wait 4;show");
		Assert.Contains ("sound Sound/SE/EnemyDeadHead", output);
		// Six explosions are expected, and no yellow piece may remain with a y from 100 to 599.
		Assert.Equal (6, Regex.Matches (output, "sound Sound/SE/Explosion").Count);
		Assert.DoesNotMatch ("Yellow\\) at \\d+ [1-5]\\d\\d\\b", Player.LastShow (output));
	}

	[Fact]
	public void ABombsFuseRunsOutAndEndsTheGame ()
	{
		// Eight rounds of 6 s plus a tap, then 6 s more, let the fuse run out with no touch, so
		// the score stays 0.
		string output = Player.Play (READY + string.Concat (System.Linq.Enumerable.Repeat ("wait 6;tap 240 400;", 8)) + "wait 6;show");
		Assert.Contains ("sound Sound/SE/BombCount", output);
		Assert.Contains ("sound Sound/SE/ExplodeBomb", output);
		Assert.Contains ("text Text_Score: 0 pts", Player.LastShow (output));
	}

	[Fact]
	public void EveryFifthTitleAsksForAReviewUntilOneIsGiven ()
	{
		string prefs = Player.NewPrefs ();
		// Each run opens the title once: runs one to four ask nothing, and the fifth asks.
		// Clicking Review there stops the prompt for the next five runs.
		for (int i = 0; i < 4; i++) Assert.DoesNotContain ("Enjoying", Player.Play ("wait 0.5;show", prefs));
		string output = Player.Play ("wait 0.5;show;click Review", prefs);
		Assert.Contains ("text MyDialog: Enjoying the game? Please review it.", output);
		Assert.Contains ("open url: market://details?id=com.dradelix.ninja", output);
		for (int i = 0; i < 5; i++) Assert.DoesNotContain ("Enjoying", Player.Play ("wait 0.5;show", prefs));
	}
}
