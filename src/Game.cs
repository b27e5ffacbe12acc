/*
 * Runs the whole game from one MonoBehaviour. Start loads resources, stage rows and saved records,
 * and Update waits five warm-up frames before it opens the title. Shared static state (scene,
 * subScene, beforeScene, sceneCount) drives a scene machine: Update sends each frame to a
 * per-scene handler and, during play, runs cursor selection, the hit queue and ball generation in
 * that order. Releasing a chain of at least MINIMUM_CHAIN selected balls queues them in hitStack,
 * and Update_Hit drains that queue one ball per HIT_INTERAVL while counting combos. The level
 * rises on a 30-second timer and changes colours and bomb rates from the stage table; game over
 * plays a timed result sequence that scores coins times level and saves high scores.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Game : MonoBehaviour {
	//バージョン定義
	public const string version = "1.10";
	public const string	SHORT_URL_ANDROID	= "http://short.example/android";
	public const string	SHORT_URL_IOS		= "http://short.example/ios";
	public const string	SHORT_URL_IOS_ENG	= "http://short.example/ios-eng";

//	広告代理クラス
	public static MyAdMob advertise;

	// リーダーボードの ID 定義
	private const string LEADERBOARD_EASY		= "LEADERBOARD_EASY_ID";
	private const string LEADERBOARD_NORMAL		= "LEADERBOARD_NORMAL_ID";
	private const string LEADERBOARD_HARD		= "LEADERBOARD_HARD_ID";
	/// <summary>
	/// Indexed by difficulty (0 Easy, 1 Normal, 2 Hard), the same index that highScore and
	/// startLevel use.
	/// </summary>
	private static string[] LEADERBOARD = new string[]{
		LEADERBOARD_EASY,
		LEADERBOARD_NORMAL,
		LEADERBOARD_HARD
	};

	// アチーブメントの ID 定義
	private const string ACHIEVEMENT_LEVEL_03	= "ACHIEVEMENT_LEVEL_03_ID";
	private const string ACHIEVEMENT_LEVEL_04	= "ACHIEVEMENT_LEVEL_04_ID";
	private const string ACHIEVEMENT_LEVEL_05	= "ACHIEVEMENT_LEVEL_05_ID";
	private const string ACHIEVEMENT_LEVEL_06	= "ACHIEVEMENT_LEVEL_06_ID";
	private const string ACHIEVEMENT_LEVEL_07	= "ACHIEVEMENT_LEVEL_07_ID";
	private const string ACHIEVEMENT_LEVEL_08	= "ACHIEVEMENT_LEVEL_08_ID";
	private const string ACHIEVEMENT_LEVEL_09	= "ACHIEVEMENT_LEVEL_09_ID";
	private const string ACHIEVEMENT_LEVEL_10	= "ACHIEVEMENT_LEVEL_10_ID";
	/// <summary>
	/// Eight entries cover levels 3 to 10; LevelChange reports entry lvl - MIN_LEVEL, so level 3
	/// reports the first entry and level 10 the last.
	/// </summary>
	private static string[] ACHIEVEMENT = new string[]{
		ACHIEVEMENT_LEVEL_03,
		ACHIEVEMENT_LEVEL_04,
		ACHIEVEMENT_LEVEL_05,
		ACHIEVEMENT_LEVEL_06,
		ACHIEVEMENT_LEVEL_07,
		ACHIEVEMENT_LEVEL_08,
		ACHIEVEMENT_LEVEL_09,
		ACHIEVEMENT_LEVEL_10
	};

	//グローバル変数
	public static SCENE scene = SCENE.GAME;
	/// <summary>
	/// subScene steps through the title and game-over sequences; beforeScene holds the scene that a
	/// hint or the help dialog returns to.
	/// </summary>
	public static SCENE subScene = SCENE.GAME;
	public static SCENE beforeScene = SCENE.GAME;
	/// <summary>
	/// Seconds spent in the current timed scene or subScene; it is set back to zero when one of
	/// those starts.
	/// </summary>
	static float sceneCount = 0;
	/// <summary>
	/// Time counted while in SCENE.QUIT; once it reaches one second the application quits.
	/// </summary>
	static float quitCount = 0;
	
	/// <summary>
	/// Post-decremented in Update, so frames 1 to 5 recompute screenArea and frame 5 opens the
	/// title; afterwards the counter keeps falling below zero and is ignored.
	/// </summary>
	static int warmUpFrame = 5;

	public static bool IsPause = false;
	/// <summary>
	/// Set to 0.25 whenever a hint or the pause menu closes; this class only writes it.
	/// </summary>
	public static float touchLock = 0;
	
	/// <summary>
	/// Index 0 shows the game-start or rank-up banner and gates generation through IsPeriod, index
	/// 1 shows the level introduction and every hint balloon, and index 2 is only disabled here.
	/// </summary>
	static Signboard[] scrSignboard = new Signboard[3];
	static Signboard[] scrDecal = new Signboard[1];
	
	// ゲーム変数
	public static Rect screenArea;

//	Canvasオブジェクト
	public GameObject TitleCanvas;
	public GameObject PlayCanvas;
	public GameObject PauseCanvas;
	public GameObject ResultCanvas;
	static MyCanvas canvasTitle;
	static MyCanvas canvasPlay;
	static MyCanvas canvasPause;
	static MyCanvas canvasResult;
	
//	コーナーボタンオブジェクト
	public static CornerButton quitButton;
	public static CornerButton moaiButton;
	static CornerButton menuButton;
	static CornerButton helpButton;
	
//	指示器オブジェクト
	static Indicator indicatorTap;

	static Button buttonTitleSetting;
	static Text textResultCoin;
	static Text textResultLevel;
	static Text textResultScore;
	static RawImage rawResultNew;
	static Button buttonResultBack;
	static Button buttonResultLeaderboard;
	static Button buttonResultShare;

	public static bool IsTouch = false;
	public const int MINIMUM_CHAIN = 3;
	const float VANISH_STOP_TIME = 0.5f;

	/// <summary>
	/// NON means no chain is being traced; Release and the end of a touch put it back to NON.
	/// </summary>
	public static Ball.COLOR cursorColor = Ball.COLOR.NON;
	static GameObject objCursor;
	static Vector2 tapStartPos;
	/// <summary>
	/// The balls of the current chain. A new, empty array replaces it on each press, and on release
	/// Update_Cursor walks it in order to lock on or hint each ball.
	/// </summary>
	public static GameObject[] selectOrder;
	
	/// <summary>
	/// Queue of balls to strike: AddHitStack appends at the end and Update_Hit consumes index 0.
	/// Null or empty means nothing is pending.
	/// </summary>
	public static GameObject[] hitStack;
	/// <summary>
	/// Starts negative so the first queued hit fires on the first frame it is seen.
	/// </summary>
	static float hitCount = -1f;
	const float HIT_INTERAVL = 0.1f;
	
	static GameObject objField;
	static GameObject objBG;
	
	const float GENERATE_POS_Y = 15f;
	public const float OVERFLOW_LINE = 10f;
	const int LIMIT_UNDER_GENERATE = 2;
	float countNext = 0f;
	/// <summary>
	/// -1 means pick a fresh random size; any other value is a size whose drop was blocked by
	/// overlap and is retried at a new position.
	/// </summary>
	static float nextSize;
	const float DROP_INTERVAL = 0.01f;

	/// <summary>
	/// Update_Generate reads and then clears this flag every frame, so the bomb-count tick sounds
	/// only while something keeps setting it, at most once per second.
	/// </summary>
	public static bool nowPinch = false;
	static float countPinch = 0;

	/// <summary>
	/// Values serve both as main scenes and as subScene steps: WAIT_INTRO, INTRO and ADVERTISE are
	/// title steps, and STOP through FIN are game-over steps.
	/// </summary>
	public enum SCENE {
		TITLE,
		GAME,
		GAMEOVER,
		STILL,
		PAUSE,
		HINT,
		HELP,
		QUIT,
		WAIT_INTRO,
		INTRO,
		ADVERTISE,
		STOP,
		SLOW,
		WAIT,
		DISP_COIN,
		DISP_LEVEL,
		DISP_SCORE,
		NEW_RECORD,
		ECHO,
		FIN
	};

	/// <summary>
	/// Each value indexes flgHint, so MAX (11) fixes the array length and the number of "Hint n"
	/// keys saved.
	/// </summary>
	public enum Hint {
		BOMB,
		BOMB_TIME,
		BOMB_TOUCH,
		CANT_KILL,
		COIN,
		THROUGH,
		EDGE,
		HEAD,
		LEVEL_UP,
		NINJA,
		SWAP,
		MAX
	};

	/// <summary>
	/// Index 0 is the scrolling title background and index 1 the deeper layer; Update_Title scrolls
	/// their texture offsets at different speeds.
	/// </summary>
	static GameObject[] objBG_Title = new GameObject[2];
	static Renderer[] cmpBG_Title = new Renderer[2];

	/// <summary>
	/// ninjaName, ninjaEyeRange and ninjaColor are parallel ten-entry tables. MakeResourceCache
	/// builds material folder paths from ninjaName, so an added colour needs an entry in all three
	/// tables and matching material folders.
	/// </summary>
	public static string[] ninjaName = new string[]{
		"Red",
		"Green",
		"Blue",
		"Yellow",
		"Purple",
		"Pink",
		"Skyblue",
		"White",
		"Black",
		"Orange"
	};
	public static float[] ninjaEyeRange = new float[]{
		0.04f,
		0.07f,
		0.07f,
		0.07f,
		0.06f,
		0.07f,
		0.07f,
		0.06f,
		0.05f,
		0.07f
	};
	public static Color[] ninjaColor = new Color[] {
		new Color(1.0f, 0, 0),
		new Color(0.0f, 1.0f, 0.0f),
		new Color(0.0f, 0.0f, 1.0f),
		new Color(1.0f, 1.0f, 0.25f),
		new Color(1.0f, 0, 1.0f),
		new Color(1.0f, 0.75f, 1.0f),
		new Color(0, 1.0f, 1.0f),
		new Color(1.0f, 1.0f, 1.0f),
		new Color(0, 0, 0),
		new Color(1.0f, 0.5f, 0.25f)
	};

	
//	ステージ情報定義
	public struct dataStage {
		/// <summary>
		/// One row per level from 3 to 10: colors is how many colours generation draws from,
		/// rateBomb is a percentage compared with a 0–100 roll, maxBomb caps the bombs already
		/// falling, and rateHead goes to Ball.SetUp.
		/// </summary>
		public int colors;
		public float rateHead;
		public float rateBomb;
		public int maxBomb;
		public string Title;
	}				//	ステージ設定変数
		
	/// <summary>
	/// DataSet fills this in Start, and SetStageParameter reads it at index level - MIN_LEVEL, so
	/// the eight rows cover levels 3 to 10.
	/// </summary>
	public static dataStage[] stage = new dataStage[8];	//	ステージ情報


	static float levelCount = 0;
	private static string[] difficultyName = new string[]{
		"Acolyte",
		"Leader",
		"Master"
	};	//	難易度名
	/// <summary>
	/// Start levels 3, 6 and 9 select stage rows 0, 3 and 6; TelopLevelStart compares against these
	/// values to choose the start banner over the rank-up banner.
	/// </summary>
	private static int[] startLevel = new int[]{
		3,
		6,
		9
	};	//	スタートレベル

	private static float[] tableSize = new float[1500];	//	自動レベルアップ表

	static float stageRateHead = 0f;
	static float stageRateBomb = 0f;
	static int stageMaxBomb = 3;
	public const int MAX_STAGE = 8;	//	最大ステージ

	const int MIN_LEVEL = 3;	//	最小レベル
	static int difficulty;
	static int nowColors;
	
	/// <summary>
	/// Only set on the result screen, as coins times level.
	/// </summary>
	static int score = 0;
	static int[] highScore = new int[3];
	/// <summary>
	/// With the level at most 10, coins × level stays at or below 1,999,999,990, which is under
	/// int's 2,147,483,647.
	/// </summary>
	const int MAX_COINS = 199999999;
	static Text txtCoins;
	static int coins = 0;
	
	/// <summary>
	/// combo counts hits in the current streak. comboCount is the seconds left before ComboReset
	/// closes it; ComboUp refills it to 1.25 and Update_Generate runs it down.
	/// </summary>
	public static int combo;
	public static float comboCount;

	public const int MAX_LEVEL = 1500;
	public static int chainCount = 0;
	
	private static Text txtLevel;
	
	static int level = 1;	//	現在レベル

	/// <summary>
	/// A true flag stops ToHint from showing that hint again unless forced; the flags are saved and
	/// loaded as "Hint n".
	/// </summary>
	public static bool[] flgHint = new bool[(int)Hint.MAX];
	
	public enum BGM {
		TITLE,
		BGM,
		MAX,
	}
	public enum SE {
		CHAIN_SELECT,
		CHAIN_ITEM,
		ERASURE,
		SWAP,
		BUMP,
		GAME_OVER,
		GAME_OVER_START,
		GAME_OVER_START_BEEP,
		SLASH,
		ENEMY_DEAD,
		ENEMY_DEAD_HEAD,
		EXPLOSION,
		HEAL,
		HIGH_SCORE,
		ESCAPE_BOMB,
		DAMAGE_BY_SWORD,
		DAMAGE_BY_SHURIKEN,
		COIN_SMALL,
		COIN_MIDDLE,
		COIN_LARGE,
		TITLE_CALL,
		START,
		EXPLODE_BOMB,
		RESULT_COIN_LEVEL,
		RESULT_SCORE,
		BOMB_COUNT,
		FUZZ,
		COMBO,
		/// <summary>
		/// MAX leaves room for COMBO plus three more slots, the four praise sounds that SetSound
		/// fills and ComboReset plays by tier.
		/// </summary>
		MAX = COMBO + 4
	}	// ＳＥ種類定義
	
	//	プレハブ格納配列
	public static GameObject[] PfBall;
	public static GameObject[] PfEscape;
	public static GameObject PfShadow;
	public static GameObject PfHeadMark;
	public static GameObject[] PfCountDown;
	public static GameObject PfIntro;
	public static GameObject PfPrtTouch;
	public static GameObject PfPrtBySword;
	public static GameObject PfPrtByShuriken;
	public static GameObject PfPrtCountDown;
	public static GameObject PfPrtExplodeShrink;
	public static GameObject PfPrtBombExplode;
	public static GameObject PfPrtBombIgnite;
	public static GameObject PfPrtChainStart;
	public static GameObject PfPrtChainSelected;
	public static GameObject PfPrtSlash;
	public static GameObject PfPrtBlood;
	public static GameObject PfPrtVanish;
	public static GameObject PfPrtVanishHead;
	public static GameObject PfPrtBound;
	public static GameObject PfPrtSwap;
	public static GameObject PfPrtGetCoin;
	public static GameObject PfPrtResultDisp;
	public static GameObject PfPrtNewRecord;
	public static GameObject PfPopCombo;
	public static GameObject PfPopComboPraise;

	public static Material[,] PfMatNinja;
	public static Material[] PfMatCoin;

	public static bool flagBGM = true;
	
	
	public static string publishSite = "GOOGLE PLAY";
	public static string appleId = "APPLE_APP_ID";
	public static string bundleId = "com.dradelix.ninja";
	public static string ASIN = "AMAZON_ASIN";

	//---- Start() -----///
	void Start() {
		//仮想平面の設定
		MUI.planeMode = MUI.PLANE.XY;

		//標準解像度の設定
		MUI.defaultScreenSize = new Vector2(480, 800);
			
		
		MUI.FadeIn(1000, Color.white);
		
		MUI.BalloonSetLanguage("(Eng),(ES),(ID),(CN),(TW),(KR)");
		Localize.LoadLanguageFile();

		// Three signboards are made from one prefab; scrSignboard above describes what each index
		// is used for.
		scrSignboard[0] = ((GameObject)GameObject.Instantiate(Resources.Load("PreFab/Signboard/Signboard_XY"))).GetComponent<Signboard>();
		scrSignboard[1] = ((GameObject)GameObject.Instantiate(Resources.Load("PreFab/Signboard/Signboard_XY"))).GetComponent<Signboard>();
		scrSignboard[2] = ((GameObject)GameObject.Instantiate(Resources.Load("PreFab/Signboard/Signboard_XY"))).GetComponent<Signboard>();
		// Scene objects are looked up by name, so these names must match the scene hierarchy.
		objCursor = GameObject.Find("Cursor");
		objField = GameObject.Find("Field");
		objBG = GameObject.Find("BG");
		objBG_Title[0] = GameObject.Find("BG_Title");
		objBG_Title[1] = GameObject.Find("Deep");
		cmpBG_Title[0] = objBG_Title[0].GetComponent<Renderer>();
		cmpBG_Title[1] = objBG_Title[1].GetComponent<Renderer>();
		canvasTitle = TitleCanvas.GetComponent<MyCanvas>();
		canvasPlay = PlayCanvas.GetComponent<MyCanvas>();
		canvasPause = PauseCanvas.GetComponent<MyCanvas>();
		canvasResult = ResultCanvas.GetComponent<MyCanvas>();

		quitButton = ((GameObject)Instantiate(Resources.Load("PreFab/CornerButton/Quit"))).GetComponent<CornerButton>();
		moaiButton = ((GameObject)Instantiate(Resources.Load("PreFab/CornerButton/Moai"))).GetComponent<CornerButton>();
		menuButton = ((GameObject)Instantiate(Resources.Load("PreFab/CornerButton/MenuUl"))).GetComponent<CornerButton>();
		helpButton = ((GameObject)Instantiate(Resources.Load("PreFab/CornerButton/HelpUr"))).GetComponent<CornerButton>();
		indicatorTap = ((GameObject)GameObject.Instantiate(Resources.Load("PreFab/Indicator/Tap"))).GetComponent<Indicator>();
		// The tap indicator sits near the lower right corner; Update_Hint shows it once a hint has
		// been up for five seconds.
		indicatorTap.SetUp(new Vector2(0.85f, 0.15f), 0.2f);

		ScreenFit.Setup(new Vector3(-4f, -0.5f, 0), new Vector3(4f, 11, 0), "BG");

		
		// DataSet needs the language file loaded above for stage titles, and it must run before
		// anything calls LevelChange, which reads the stage rows through SetStageParameter.
		DataSet();

		
		MakeResourceCache();

		
		// Fills highScore and flgHint before the first ToTitle shows the scores and decides
		// whether the hint reset button is enabled.
		LoadData();

		Ranking.Auth();

		// Must be set here, because ToTitle, first reached from Update after warm-up, calls Hide,
		// Load and Show on it.
		advertise =GameObject.Find ("Ads").GetComponent<MyAdMob>();
	}

	void MakeResourceCache() {
		// Index 0 is the ninja, 1 to 5 are the coin values in rising order, and 6 is the bomb;
		// Update_Generate indexes this array with the cast Ball.TYPE value.
		PfBall = new GameObject[7];
		PfBall[0] = Resources.Load("PreFab/Ball/Ninja") as GameObject;
		PfBall[1] = Resources.Load("PreFab/Ball/Coin_0001") as GameObject;
		PfBall[2] = Resources.Load("PreFab/Ball/Coin_0005") as GameObject;
		PfBall[3] = Resources.Load("PreFab/Ball/Coin_0010") as GameObject;
		PfBall[4] = Resources.Load("PreFab/Ball/Coin_0100") as GameObject;
		PfBall[5] = Resources.Load("PreFab/Ball/Coin_1000") as GameObject;
		PfBall[6] = Resources.Load("PreFab/Ball/Bomb") as GameObject;
		PfShadow = Resources.Load ("PreFab/Shadow") as GameObject;
		PfHeadMark = Resources.Load ("PreFab/HeadMark") as GameObject;
		PfIntro = Resources.Load ("PreFab/Ball/NinjaIntro") as GameObject;

		// Index 0 is the bomb escape, and 1 to 5 are coin pickups in the same order as PfBall 1 to
		// 5.
		PfEscape = new GameObject[6];
		PfEscape[0] = Resources.Load("PreFab/Escape/EscapeBomb") as GameObject;
		PfEscape[1] = Resources.Load("PreFab/Escape/CoinGet_0001") as GameObject;
		PfEscape[2] = Resources.Load("PreFab/Escape/CoinGet_0005") as GameObject;
		PfEscape[3] = Resources.Load("PreFab/Escape/CoinGet_0010") as GameObject;
		PfEscape[4] = Resources.Load("PreFab/Escape/CoinGet_0100") as GameObject;
		PfEscape[5] = Resources.Load("PreFab/Escape/CoinGet_1000") as GameObject;
		
		PfCountDown = new GameObject[9];
		// Index i holds Count_(i+1), so [0] is Count_1 and [8] is Count_9.
		for (int i = 0; i < 9; i++) PfCountDown[i] = Resources.Load("Particle/CountDown/Count_" + (i + 1).ToString()) as GameObject;
		
		// The first index follows ninjaName; the second selects the part: 0 Base, 1 Eye, 2 Face, 3
		// Fur, 4 Dead.
		PfMatNinja = new Material[ninjaName.Length, 5];
		for (int i = 0; i < ninjaName.Length; i++) {
			PfMatNinja[i, 0] = Resources.Load("Material/Ninja/" + ninjaName[i] + "/Base") as Material;
			PfMatNinja[i, 1] = Resources.Load("Material/Ninja/" + ninjaName[i] + "/Eye") as Material;
			PfMatNinja[i, 2] = Resources.Load("Material/Ninja/" + ninjaName[i] + "/Face") as Material;
			PfMatNinja[i, 3] = Resources.Load("Material/Ninja/" + ninjaName[i] + "/Fur") as Material;
			PfMatNinja[i, 4] = Resources.Load("Material/Ninja/" + ninjaName[i] + "/Dead") as Material;
		}

		PfPrtTouch = Resources.Load("Particle/Touch") as GameObject;
		PfPrtBySword = Resources.Load("Particle/Damage/BySword") as GameObject;
		PfPrtByShuriken = Resources.Load("Particle/Damage/ByShuriken") as GameObject;
		PfPrtCountDown = Resources.Load("Particle/CountDown") as GameObject;
		PfPrtExplodeShrink = Resources.Load("Particle/ExplodeShrink") as GameObject;
		PfPrtBombExplode = Resources.Load("Particle/BombExplode") as GameObject;
		PfPrtBombIgnite = Resources.Load("Particle/BombIgnite") as GameObject;
		PfPrtChainStart = Resources.Load("Particle/ChainStart") as GameObject;
		PfPrtChainSelected = Resources.Load("Particle/ChainSelected") as GameObject;
		PfPrtSlash = Resources.Load("Particle/Slash") as GameObject;
		PfPrtBlood = Resources.Load("Particle/Blood") as GameObject;
		PfPrtVanish = Resources.Load("Particle/VanishFur") as GameObject;
		PfPrtVanishHead = Resources.Load("Particle/VanishHead") as GameObject;
		PfPrtBound = Resources.Load("Particle/Bound") as GameObject;
		PfPrtSwap = Resources.Load("Particle/Swap") as GameObject;
		PfPrtGetCoin = Resources.Load("Particle/GetCoin") as GameObject;
		PfPrtResultDisp = Resources.Load("Particle/Gui/ResultDisp") as GameObject;
		PfPrtNewRecord = Resources.Load("Particle/Gui/NewRecord") as GameObject;

		// Same coin order as PfBall 1 to 5.
		PfMatCoin = new Material[5];
		PfMatCoin[0] = Resources.Load("Material/Ball/Coin_0001") as Material;
		PfMatCoin[1] = Resources.Load("Material/Ball/Coin_0005") as Material;
		PfMatCoin[2] = Resources.Load("Material/Ball/Coin_0010") as Material;
		PfMatCoin[3] = Resources.Load("Material/Ball/Coin_0100") as Material;
		PfMatCoin[4] = Resources.Load("Material/Ball/Coin_1000") as Material;
		
		PfPopCombo = Resources.Load("PreFab/Popup/Combo") as GameObject;
		PfPopComboPraise = Resources.Load("PreFab/Popup/ComboPraise") as GameObject;
	}
	
	void Start_Camera() {
		// screenArea is the world rectangle between the world points of screen pixels (0,0) and
		// (width,height), stored as x, y, width, height.
		Vector3 uls = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
		Vector3 urs = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
		screenArea = new Rect(uls.x, uls.y, urs.x - uls.x, urs.y - uls.y);
	}

	void Update() {
		// In QUIT nothing else runs; the application quits once one second has accumulated.
		if (scene == SCENE.QUIT) {
			quitCount += Time.deltaTime;
			if (quitCount >= 1) Application.Quit();
			return;
		}

		// Home, Escape and Menu open the system menu unless a dialog is already showing, in which
		// case the frame goes on to the dialog handling below.
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			if (!MUI.IsDialog) {
				MIO.ToSystemMenu();
				return;
			}
		}
		// Values 5 to 1 enter this block; on the fifth frame the counter reaches 0 and the title
		// opens, and the rest of Update is skipped on all five frames.
		if (warmUpFrame-- > 0) {
			Start_Camera();
			if (warmUpFrame == 0) {
				ToTitle();
			}
			return;
		}
		
		// The L key asks for the next level; LevelChange ignores any request above level 10.
		if (Input.GetKeyDown(KeyCode.L)) {
			LevelChange(level + 1);
		}
		
		//	ダイアログ表示中
		if (MUI.IsDialog) {
			// While any dialog is open only Update_GUI runs, so play, the cursor and generation
			// all stop.
			Update_GUI();
			return;
		}
		//	各画面コーナーボタン
		if (moaiButton.CallEveryFrame(scene == SCENE.TITLE)) {
			MIO.ToTorvirioMenu(true);
			return;
		}
		// Every frame, each corner button is told whether it is active in the current scene: Moai
		// on the title, menu and help in GAME or STILL, and quit on the title except on iPhone and
		// the macOS editor. The first button that reports a press acts and ends the frame.
		if (menuButton.CallEveryFrame(scene == SCENE.GAME || scene == SCENE.STILL)) {
			ToPause();
			return;
		}
		if (helpButton.CallEveryFrame(scene == SCENE.GAME || scene == SCENE.STILL)) {
			ToHelp(true);
			return;
		}
		if (quitButton.CallEveryFrame(scene == SCENE.TITLE && Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)) {
			MIO.ToSystemMenu();
			return;
		}

		switch (scene) {
		// PAUSE returns before the per-frame play steps; the other scenes fall through to them,
		// and each of those steps checks the scene itself.
		case SCENE.TITLE:
			Update_Title();
			break;
		case SCENE.GAMEOVER:
			Update_GameOver();
			break;
		case SCENE.HINT:
			Update_Hint();
			break;
		case SCENE.STILL:
			sceneCount += Time.deltaTime;
			// STILL lasts half a second of scaled time after ToStill, then play and physics
			// resume.
			if (sceneCount >= 0.5f) ReturnGame();
			break;
		case SCENE.PAUSE:
			Update_Pause();
			return;
		}

		// Cursor, hit queue and generation run in this order each frame that reaches here; each
		// returns early unless the scene allows it.
		Update_Cursor();
		Update_Hit();
		Update_Generate();
	}

	void Update_Generate() {
		if (scene != SCENE.GAME) return;
		// Nothing drops until the level banner on scrSignboard[0] reports IsPeriod.
		if (!scrSignboard[0].IsPeriod) return;

		// While the pinch flag is set, one bomb-count sound plays per accumulated second, and the
		// remainder carries over.
		if (nowPinch) {
			countPinch += Time.deltaTime;
			if (countPinch >= 1) {
				Sound.Play(SE.BOMB_COUNT);
				countPinch %= 1;
			}
		}
		nowPinch = false;
		
		// After 30 seconds at a level, LevelChange is asked for the next one and nothing is
		// generated this frame.
		levelCount += Time.deltaTime;
		if (levelCount >= 30) {
			LevelChange(level + 1);
			return;
		}
		
		// The streak ends through ComboReset when comboCount reaches zero or below; after a reset
		// it sits at -1, so ComboReset runs each frame until ComboUp refills it.
		comboCount -= Time.deltaTime;
		if (comboCount <= 0) ComboReset();

		// With 10 or more falling objects, a drop waits until DROP_INTERVAL has accumulated; with
		// fewer it drops every frame. A frame that waits may raise the level-up hint after 5
		// seconds at a level, and failing that, from level 5, the edge and then the swap hint.
		countNext += Time.deltaTime;
		int startCount = GameObject.FindGameObjectsWithTag("Falls").Length;
		if (countNext < DROP_INTERVAL && startCount >= 10) {
			if (levelCount >= 5) {
				if (!ToHint(Hint.LEVEL_UP, txtLevel.transform.position, null, false)) {
					if (level >= 5) {
						GameObject obj = GameObject.FindGameObjectsWithTag("Falls")[0];
						if (!ToHint(Hint.EDGE, Vector3.zero)) {
							ToHint(Hint.SWAP, Vector3.zero, obj);
						}
					}
				}
			}
			return;
		}
		countNext = 0f;
		// The drop position is a random x in [-2.5, 2.5] at height GENERATE_POS_Y. The size is
		// random in [1, 1.5] unless a blocked size is being retried.
		Vector3 posGenerate = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), GENERATE_POS_Y, 0);
		float sizeGenerate = (nextSize == -1f) ? UnityEngine.Random.Range(1f, 1.5f) : nextSize;
		int numBomb = 0;

		GameObject[] gotObject = GameObject.FindGameObjectsWithTag("Falls");
		// An existing object closer than half the sum of both sizes blocks the drop: a new size of
		// 1.2 and an existing scale of 1.0 block within 1.1. The size is kept in nextSize and no
		// ball is made this frame. The loop also counts objects named Bomb.
		foreach(GameObject go in gotObject) {
			if (Vector3.Distance(posGenerate, go.transform.position) < (sizeGenerate + go.transform.localScale.x) / 2) {
				nextSize = sizeGenerate;
				return;
			}
			if (go.name == "Bomb") numBomb++;
		}
		nextSize = -1f;

		Ball.TYPE typeGenerate;
		// A bomb needs three things: a roll in [0,100) below stageRateBomb, fewer than
		// stageMaxBomb bombs already falling, and at least 20 falling objects. With rateBomb 10,
		// about one drop in ten becomes a bomb once the other two conditions hold.
		float rndGenerate = UnityEngine.Random.Range(0f, 100f);
		if (rndGenerate < stageRateBomb && numBomb < stageMaxBomb && startCount >= 20) {
			typeGenerate = Ball.TYPE.BOMB;
		} else {
			typeGenerate = Ball.TYPE.NINJA;
		}
		
		// The int overload of Random.Range excludes its upper bound, so the colour is 0 to
		// nowColors - 1; a colour is passed for bombs as well.
		Ball.COLOR colorGenerate = (Ball.COLOR)UnityEngine.Random.Range(0, nowColors);
		GameObject newBall = Instantiate(PfBall[(int)typeGenerate]);
		newBall.transform.position = posGenerate;
		newBall.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
		newBall.transform.localScale = new Vector3(sizeGenerate, sizeGenerate, sizeGenerate);
		newBall.GetComponent<Rigidbody>().mass = Mathf.PI * Mathf.Pow(sizeGenerate / 2, 3) * 4 / 3;
		// The mass ends as the square of the disc area: size 1.2 gives radius 0.6, area about
		// 1.131 and mass about 1.28.
		newBall.GetComponent<Rigidbody>().mass = Mathf.Pow(Mathf.Pow(sizeGenerate / 2, 2) * Mathf.PI, 2);
		Ball scrGenerate = newBall.GetComponent<Ball>();
		scrGenerate.SetUp(typeGenerate, colorGenerate, stageRateHead);

		// The ninja hint is tried once 15 objects are falling; if it was already shown, a ball
		// spawned with IsHead triggers the head hint instead.
		switch (typeGenerate) {
		case Ball.TYPE.NINJA:
			if (startCount >= 15 && !ToHint(Hint.NINJA, Vector3.zero, newBall)) {
				if (scrGenerate.IsHead) ToHint(Hint.HEAD, Vector3.zero, newBall);
			}
			break;
		case Ball.TYPE.BOMB:
			ToHint(Hint.BOMB, Vector3.zero, newBall);
			break;
		}
	}

	void Update_Cursor() {
		// Runs in GAME and in STILL, so a chain can still be traced during the half-second still
		// pause.
		if (scene != SCENE.GAME && scene != SCENE.STILL) return;
		
		// When a touch that began here is released, the selected balls are those with a
		// ChainSelect child. MINIMUM_CHAIN (3) or more are struck; fewer cancel the chain.
		if (Input.GetMouseButtonUp(0)) {
			if (IsTouch) {
				int tappingNumbers = 0;
				GameObject[] obj = GameObject.FindGameObjectsWithTag("Falls");
				foreach(GameObject target in obj) {
					for (int i = 0; i < target.transform.childCount; i++) {
						if (target.transform.GetChild(i).name != "ChainSelect") continue;
						tappingNumbers++;
						break;
					}
				}
				
				if (tappingNumbers >= MINIMUM_CHAIN) {
					Sound.Play(SE.ERASURE);
					ToStill(SCENE.STILL);
				} else {
					Sound.Play(Sound.SE.CANCEL);
				}
				
				// hitStack is null after Update_Hit has drained it, so it is recreated before
				// anything is appended.
				if (hitStack == null) hitStack = new GameObject[0];
				
				// Walking selectOrder keeps the strike order equal to the selection order. Each
				// ball loses its marker and chain number, then is locked on and queued, or, for a
				// short chain, gets the CANT_KILL hint, which shows only while its flag is unset.
				for (int i = 0; i < selectOrder.Length; i++) {
					GameObject selectOrderTarget = selectOrder[i];
					if (selectOrderTarget == null) {
						print("NO OBJECT!");
						continue;
					}
					for (int j = 0; j < selectOrderTarget.transform.childCount; j++) {
						if (selectOrderTarget.transform.GetChild(j).name == "ChainSelect") {
							Destroy(selectOrderTarget.transform.GetChild(j).gameObject);
							Ball scr = selectOrderTarget.GetComponent<Ball>();
							scr.chainNumber = -1;
							if (tappingNumbers >= MINIMUM_CHAIN) {
								scr.LockOn();
								AddHitStack(selectOrderTarget);
							}
							else {
								ToHint(Hint.CANT_KILL, Vector3.zero, selectOrderTarget);
							}							
						}
					}
				}

				IsTouch = false;
				chainCount = 0;
				cursorColor = Ball.COLOR.NON;
				return;
			} else {
				// A button release with no active touch just clears any leftover selection, with
				// no sound.
				Release(false);
			}
		}

		// While held, the cursor follows the pointer. The absolute camera z is passed as the
		// screen-point depth, and the cursor is then placed at z = -1.
		if (Input.GetMouseButton(0)) {
			Vector3 posInput = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Camera.main.transform.position.z));
			Vector3 posWorld = Camera.main.ScreenToWorldPoint(posInput);
			objCursor.transform.position = new Vector3(posWorld.x, posWorld.y, -1);

			// A new press clears any earlier selection, spawns the touch effect, records
			// tapStartPos in viewport units and starts an empty chain.
			if (Input.GetMouseButtonDown(0)) {
				Release(false);
				GameObject obj = Instantiate(PfPrtTouch);
				obj.transform.position = objCursor.transform.position;
				tapStartPos = Camera.main.ScreenToViewportPoint(posInput);
				selectOrder = new GameObject[0];
				IsTouch = true;
			}
		} else {
			// With the button not held, no touch counts as active.
			IsTouch = false;
		}
	}

	static void AddHitStack(GameObject obj) {
		// Each append copies the whole array into one a slot longer; the order is kept, so
		// Update_Hit strikes balls in the order they were queued.
		GameObject[] temp = new GameObject[hitStack.Length + 1];
		System.Array.Copy(hitStack, temp, hitStack.Length);
		temp[hitStack.Length] = obj;
		hitStack = temp;
	}

	static void Update_Hit() {
		// Every HIT_INTERAVL (0.1 s) the ball at the head of the queue gets Response; a head that
		// has been destroyed costs no wait. Four queued balls are struck at about 0, 0.1, 0.2 and
		// 0.3 seconds.
		if (scene != SCENE.GAME && scene != SCENE.STILL) return;
		if (hitStack == null) return;
		if (hitStack.Length <= 0) return;
		
		hitCount -= Time.deltaTime;

		if (hitCount > 0) return;
		
		if (hitStack[0] != null) {
			Ball scr = hitStack[0].GetComponent<Ball>();
			scr.Response();
			hitCount = HIT_INTERAVL;
		} else {
			hitCount = 0f;
		}

		// Every processed entry adds one to the combo, whether or not its ball still exists.
		ComboUp();
		// When the last entry leaves, the queue becomes null. If a Coin_0001 object exists, the
		// coin hint shows first, and on later chains the through hint, each only while its flag is
		// unset.
		if (hitStack.Length <= 1) {
			hitStack = null;
			GameObject obj = GameObject.Find("Coin_0001");
			if (obj != null) {
				if (!flgHint[(int)Hint.COIN]) {
					ToHint(Hint.COIN, Vector3.zero, obj);
				} else {
					ToHint(Hint.THROUGH, Vector3.zero, obj);
				}
			}
		} else {
			GameObject[] tempArray = new GameObject[hitStack.Length - 1];
			System.Array.Copy(hitStack, 1, tempArray, 0, tempArray.Length);
			hitStack = tempArray;
		}

		// ToStill acts only from GAME: hits during the STILL half-second leave it alone, and a hit
		// after play resumes starts a new half-second.
		ToStill(SCENE.STILL);
	}

	public static void Release (bool FlgSnd) {
		// Removes ChainSelect markers from every falling object and resets chainNumber on those
		// that have children, then clears the chain state and the touch selection; FlgSnd adds the
		// cancel sound.
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Falls");
		foreach(GameObject target in obj)  {
			if (target.transform.childCount > 0) {
				for (int i = 0; i < target.transform.childCount; i++) {
					if (target.transform.GetChild(i).name == "ChainSelect") Destroy(target.transform.GetChild(i).gameObject);
				}
				Ball scr = target.GetComponent<Ball>();
				if (scr != null) {
					scr.chainNumber = -1;
				}
			}
		}
		IsTouch = false;
		chainCount = 0;
		cursorColor = Ball.COLOR.NON;
		MyTouch.selectedGameObject = null;
		if (FlgSnd) Sound.Play(Sound.SE.CANCEL);
	}

	public static void Swap (GameObject objA, GameObject objB) {
		// Only two ninjas of different colours swap. Each is set up again as a ninja with the
		// other's colour, so the objects keep their positions; a negative rateHead keeps a head a
		// head and adds the swap effect.
		Ball scrA = objA.GetComponent<Ball>();
		Ball scrB = objB.GetComponent<Ball>();
		if (scrA.type != Ball.TYPE.NINJA) return;
		if (scrB.type != Ball.TYPE.NINJA) return;
		if (scrA.color == scrB.color) return;

		Ball.COLOR colorA = scrA.color;
		Ball.COLOR colorB = scrB.color;

		scrA.SetUp(Ball.TYPE.NINJA, colorB, -1f);
		scrB.SetUp(Ball.TYPE.NINJA, colorA, -1f);
		Sound.Play(SE.SWAP);
	}

	void Update_GUI() {
		// Dispatches on the open dialog's key. The results compared are button indices as strings
		// plus "ScreenCancel" and "Cancel"; the help dialog closes on any non-empty result.
		switch (MUI.dialogKey) {
		case "SystemMenu":
			switch (MUI.DialogUpdate()) {
			case "0":
				ToQuit();
				break;
			case "ScreenCancel":
			case "1":
				Sound.Play(Sound.SE.CANCEL);
				quitButton.Release();
				break;
			}
			break;
		case "TorvirioMenu":
			switch(MUI.DialogUpdate(moaiButton)) {
			case "0":
				ToLanguageChange();
				break;
			case "ScreenCancel":
			case "Cancel":
				Sound.Play(Sound.SE.CANCEL);
				break;
			case "1":
				ToHelp(true);
				break;
			case "2":
				MIO.Review();
				break;
			case "3":
				MIO.PrivacyPolicy();
				break;
			case "4":
				MIO.GameCatalog();
				break;
			}
			break;
		case "ConfirmGiveup":
			switch(MUI.DialogUpdate()) {
			case "0":
				Sound.Play(Sound.SE.DECIDE);
				ToTitle();
				break;
			case "1":
				Sound.Play(Sound.SE.CANCEL);
				break;
			}
			break;
		// Resetting hints clears and saves every flag and disables the title button, since no hint
		// now counts as seen.
		case "HintInitialize":
			switch (MUI.DialogUpdate()) {
			case "0":
				Sound.Play(Sound.SE.DECIDE);
				InitHint();
				buttonTitleSetting.interactable = false;
				break;
			case "1":
				Sound.Play(Sound.SE.CANCEL);
				quitButton.Release();
				break;
			}
			break;
		case "Help":
			// On close, the scene becomes TITLE if help was opened from the title and GAME
			// otherwise, so help opened during STILL returns to GAME; physics wakes, and on the
			// title the ad shows again.
			if (MUI.DialogUpdate(helpButton) != string.Empty) {
				Sound.Play(Sound.SE.CANCEL);
				scene = (beforeScene == SCENE.TITLE) ? SCENE.TITLE : SCENE.GAME;
				WakeUpAllObject();
				print (scene);
				if (scene == SCENE.TITLE) {
					advertise.Show();
				}
			}
			break;
		case "Language":
			// The nine results match the non-separator entries of ToLanguageChange in order; "8"
			// is cancel and leaves lang empty.
			string lang = string.Empty;
			switch(MUI.DialogUpdate(moaiButton)) {
			case "0":
				lang = "English";
				break;
			case "1":
				lang = "Japanese";
				break;
			case "2":
				lang = "Spanish";
				break;
			case "3":
				lang = "French";
				break;
			case "4":
				lang = "Indonesian";
				break;
			case "5":
				lang = "Chinese_CN";
				break;
			case "6":
				lang = "Chinese_TW";
				break;
			case "7":
				lang = "Korean";
				break;
			case "8":
				Sound.Play(Sound.SE.CANCEL);
				break;
			}

			// The chosen language is saved, the language file reloaded and the title canvas
			// restarted so its texts pick up the new language; the share text is rebuilt as well.
			if (lang != string.Empty) {
				Sound.Play(Sound.SE.DECIDE);
				PlayerPrefs.SetString("Language", lang);
				Localize.LoadLanguageFile(true);
				canvasTitle.ReAwake();
				canvasTitle.ReStart();
				MIO.tweetText = GetTweetText(true);
			}
			break;
		case "Review":
			MIO.ReviewInSwitch();
			break;
		}
	}

	public static void ToStill (SCENE scn) {
		// Only GAME can enter the given scene here; physics sleeps until ReturnGame or another
		// wake call.
		if (scene != SCENE.GAME) return;
		beforeScene = scene;
		scene = scn;
		sceneCount = 0f; 
		SleepAllObject();
	}
	
	static void ReturnGame() {
		scene = SCENE.GAME;
		WakeUpAllObject();
	}
	
	/// <summary>
	/// Sleep and wake apply to every object tagged Falls that has a Rigidbody; objects without one
	/// are skipped.
	/// </summary>
	static void SleepAllObject() {
		GameObject[] gotBall = GameObject.FindGameObjectsWithTag("Falls");
		foreach(GameObject target in gotBall) {
			Rigidbody rgd = target.GetComponent<Rigidbody>();
			if (rgd != null) rgd.Sleep();
		}
	}
	
	static void WakeUpAllObject() {
		GameObject[] gotBall = GameObject.FindGameObjectsWithTag("Falls");
		foreach(GameObject target in gotBall) {
			Rigidbody rgd = target.GetComponent<Rigidbody>();
			if (rgd != null) rgd.WakeUp();
		}
	}

	static void ToGameStart(int dif) {
		scene = SCENE.GAME;
		hitStack = new GameObject[0];
		nowPinch = false;
		combo = 0;
		canvasTitle.Disable();
		GameObject[] gotBalls = GameObject.FindGameObjectsWithTag("Falls");
		foreach(GameObject go in gotBalls) {
			Destroy(go.gameObject);
		}

		Music.Stop(BGM.TITLE);
		canvasPlay.FadeIn();
		// These Text references must be fetched before CoinsDisp and LevelChange, which write to
		// them.
		txtCoins	= MyObject.GetChildFromAll(canvasPlay, "Text_Coins").GetComponent<Text>();
		txtLevel	= MyObject.GetChildFromAll(canvasPlay, "Text_Level").GetComponent<Text>();
		Music.Play(BGM.BGM);

		objBG.SetActive(true);
		objBG_Title[0].SetActive(false);
		objField.SetActive(true);
		// Adding -coins brings the total to zero and refreshes the coin display.
		CoinsDisp(-coins);
		
		nextSize = -1f;
		// difficulty must be set before LevelChange, because its TelopLevelStart compares the
		// level with startLevel[difficulty] to show the start banner.
		difficulty = dif;
		LevelChange(startLevel[dif]);
		txtLevel.gameObject.SetActive(true);
		menuButton.Release();
		helpButton.Release();
		TelopLevelStart(level);
		Music.Play(BGM.BGM);
		MUI.FadeIn(3, Color.white);
		DispDamageBySword(90, 90);

		advertise.DestroyBanner();
	}
	
	static void LevelChange(int lvl) {
		// Any request resets levelCount, so level 10 keeps dropping; levels outside 3 to 10 are
		// then ignored. A valid level loads its stage row and updates the label: level 4 shows as
		// 4段 in Japanese and R.4 otherwise. It then reports the achievement and shows the banner.
		levelCount = 0;
		if (lvl > 10) return;
		if (lvl < MIN_LEVEL) return;
		level = lvl;
		SetStageParameter(lvl);
		
		if (Localize.language == SystemLanguage.Japanese) {
			txtLevel.text = level.ToString("0") + "段";
		} else {
			txtLevel.text = "R." + level.ToString("0");
		}

		Ranking.ReportProgress(ACHIEVEMENT[lvl - MIN_LEVEL], 100);

		TelopLevelStart(level);
	}

	public static void ToTitle() {
		scene = SCENE.TITLE;
		subScene = SCENE.WAIT_INTRO;
		sceneCount = 0f;
		scrSignboard[0].Disable();
		scrSignboard[1].Disable();
		scrSignboard[2].Disable();
		canvasPlay.Disable();
		canvasPause.Disable();
		canvasResult.Disable();
		// Every falling object and every Effect-tagged object is destroyed, so nothing from the
		// run carries into the title.
		GameObject[] gotBall = GameObject.FindGameObjectsWithTag("Falls");
		foreach(GameObject go in gotBall) {
			Destroy(go.gameObject);
		}
		GameObject[] gotEffect = GameObject.FindGameObjectsWithTag("Effect");
		foreach (GameObject go in gotEffect) {
			Destroy (go.gameObject);
		}
		Music.Stop();
		canvasTitle.FadeIn();

		buttonTitleSetting = MyObject.GetChildFromAll(canvasTitle, "ButtonSetting").GetComponent<Button>();
		// High scores show with thousands separators: 12345 appears as 12,345, followed by the
		// localized score unit.
		MyObject.GetChildFromAll(canvasTitle, "Text_HighScoreEasy").GetComponent<Text>().text = highScore[0].ToString("#,##0") + " " + Localize.GetText("UnitScore");
		MyObject.GetChildFromAll(canvasTitle, "Text_HighScoreNormal").GetComponent<Text>().text = highScore[1].ToString("#,##0") + " " + Localize.GetText("UnitScore");
		MyObject.GetChildFromAll(canvasTitle, "Text_HighScoreHard").GetComponent<Text>().text = highScore[2].ToString("#,##0") + " " + Localize.GetText("UnitScore");
		MUI.FadeIn(3, Color.white);
		Music.Play(BGM.TITLE);
		Sound.Play(SE.TITLE_CALL);
		// The hint reset button works only when at least one hint has been seen.
		buttonTitleSetting.interactable = CheckHinted();
		
		MIO.tweetText = GetTweetText(true);
		// The title background takes the game background's position and scale, then the two swap
		// visibility.
		objBG_Title[0].transform.position = objBG.transform.position;
		objBG_Title[0].transform.localScale = objBG.transform.localScale;
		objBG_Title[0].SetActive(true);
		objBG.SetActive(false);
		objField.SetActive(false);
		// Each time the title opens, the high scores and hint flags are written out.
		SaveData();
		MIO.DispReviewDialog(false);
		advertise.Hide();
		advertise.Load();
		advertise.Show();
	}

	void Update_Title() {
		// One second after WAIT_INTRO the intro starts. INTRO waits until ToTitle_Advertise
		// switches to ADVERTISE, which loops back to WAIT_INTRO after ten seconds.
		switch (subScene) {
		case SCENE.WAIT_INTRO:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				ToTitle_Intro();
			}
			break;
		case SCENE.INTRO:
			break;
		case SCENE.ADVERTISE:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 10f) {
				subScene = SCENE.WAIT_INTRO;
				sceneCount = 0f;
			}
			break;
		}
		// The three start buttons pass difficulty 0, 1 or 2, which indexes startLevel, LEADERBOARD
		// and highScore.
		switch (canvasTitle.GetPushButton()) {
		case "StartEasy":
			ToGameStart(0);
			break;
		case "StartNormal":
			ToGameStart(1);
			break;
		case "StartHard":
			ToGameStart(2);
			break;
		case "Help":
			ToHelp(true);
			break;
		case "Setting":
			Sound.Play(Sound.SE.PAUSE);
			MUI.DialogSetup("HintInitialize", Localize.GetText("HintInitialize"), "MyDialog", new string[]{"{Yes", "{No(120)|"});
			break;
		}
		// The offsets grow by 0.02 and 0.01 per second and wrap into [0, 1) through Mathf.Repeat,
		// so the layers loop every 50 and 100 seconds.
		cmpBG_Title[0].material.mainTextureOffset = new Vector2(Mathf.Repeat(cmpBG_Title[0].material.mainTextureOffset.x + 0.02f * Time.deltaTime, 1), Mathf.Repeat(cmpBG_Title[0].material.mainTextureOffset.y + 0.02f * Time.deltaTime, 1));
		cmpBG_Title[1].material.mainTextureOffset = new Vector2(Mathf.Repeat(cmpBG_Title[1].material.mainTextureOffset.x + 0.01f * Time.deltaTime, 1), Mathf.Repeat(cmpBG_Title[1].material.mainTextureOffset.y + 0.01f * Time.deltaTime, 1));
	}

	void ToTitle_Intro() {
		subScene = SCENE.INTRO;
		sceneCount = 0f;

		// GetRandomCard draws three values over the colour indices 0 to ninjaName.Length - 1, and
		// each intro ninja is set up with its value and its slot number.
		int[] rndCard = Mathm.GetRandomCard(0, ninjaName.Length - 1, 3);
		for (int i = 0; i < 3; i++) {
			GameObject obj = Instantiate(PfIntro);
			obj.GetComponent<Intro>().SetUp(rndCard[i], i);
		}
		advertise.Hide();

	}

	public static void ToTitle_Advertise() {
		subScene = SCENE.ADVERTISE;
		sceneCount = 0f;
		advertise.Show();
	}
	
	public static void ToGameOver () {
		// A repeat call while already in GAMEOVER does nothing, so the sequence starts only once
		// per run.
		if (scene == SCENE.GAMEOVER) return;
		scene = SCENE.GAMEOVER;
		subScene = SCENE.STOP;
		sceneCount = 0f;
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Falls")) {
			go.GetComponent<Rigidbody>().Sleep();
		}

		Sound.Stop();
		Music.Stop();
		Sound.Play(SE.GAME_OVER_START_BEEP);

		if (SystemInfo.supportsVibration) Handheld.Vibrate();
		
		// With timeScale at 0, Time.deltaTime is 0, so the STOP step in Update_GameOver counts a
		// fixed 0.02 per frame instead: 50 frames.
		Time.timeScale = 0f;
	}

	void Update_GameOver() {
		// The result buttons are polled in every subscene; Back and Share become interactable
		// after ECHO, and Leaderboard only in FIN once a report has succeeded.
		switch (canvasResult.GetPushButton()) {
		case "Back":
			ToTitle();
			Sound.Play(Sound.SE.DECIDE);
			// Range(0, 100) yields 0 to 99, so the values 0 to 30 show an interstitial about 31
			// times in 100.
			if (UnityEngine.Random.Range (0, 100) <= 30) {
				advertise.ShowInterstitial ();
			}
			break;
		case "Leaderboard":
			Sound.Play (Sound.SE.DECIDE);
			Ranking.ShowLeaderboardUI (LEADERBOARD [difficulty]);
			break;
		case "Share":
			Sound.Play (Sound.SE.DECIDE);
			MIO.TakeScreenShotWithShare (GetTweetText ());
			break;
		}


		// STOP lasts 50 frozen frames. SLOW lasts one second of scaled time at quarter speed,
		// about four real seconds. WAIT lasts three seconds, then coin, level and score are
		// revealed a second apart, with an optional NEW_RECORD second, then two seconds of ECHO
		// before FIN.
		switch (subScene) {
		case SCENE.STOP:
			sceneCount += 0.02f;
			if (sceneCount >= 1f) {
				subScene = SCENE.SLOW;
				sceneCount = 0f;
				Time.timeScale = 0.25f;

				Sound.Play(SE.GAME_OVER_START);
			}
			break;
		case SCENE.SLOW:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				subScene = SCENE.WAIT;
				sceneCount = 0f;
				Time.timeScale = 1.0f;
			}
			break;
		case SCENE.WAIT:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 3f) {
				scrSignboard[0].Disable();
				scrSignboard[1].Disable();
				scrSignboard[2].Disable();
				subScene = SCENE.DISP_COIN;
				sceneCount = 0f;
				canvasResult.FadeIn();
				textResultCoin = MyObject.GetChildFromAll(canvasResult, "Text_Coin").GetComponent<Text>();
				textResultLevel = MyObject.GetChildFromAll(canvasResult, "Text_Level").GetComponent<Text>();
				textResultScore = MyObject.GetChildFromAll(canvasResult, "Text_Score").GetComponent<Text>();
				rawResultNew = MyObject.GetChildFromAll(canvasResult, "RawImage_New").GetComponent<RawImage>();
				buttonResultBack = MyObject.GetChildFromAll(canvasResult, "Button_Back").GetComponent<Button>();
				buttonResultLeaderboard = MyObject.GetChildFromAll(canvasResult, "Button_Leaderboard").GetComponent<Button>();
				buttonResultShare = MyObject.GetChildFromAll(canvasResult, "Button_Share").GetComponent<Button>();
				textResultScore.text = textResultLevel.text = textResultCoin.text = string.Empty;
				buttonResultBack.interactable = buttonResultLeaderboard.interactable = buttonResultShare.interactable = false;
				
				rawResultNew.gameObject.SetActive(false);
				Sound.Play(SE.GAME_OVER);
			}
			break;
		case SCENE.DISP_COIN:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				subScene = SCENE.DISP_LEVEL;
				sceneCount = 0f;
				textResultCoin.text = coins.ToString("#,##0") + " " + Localize.GetText("UnitCoin");
				GameObject resultCoin = GameObject.Instantiate(PfPrtResultDisp);
				resultCoin.transform.position = textResultCoin.gameObject.GetComponent<RectTransform>().position + new Vector3(0,0,-3);
				
				MyGuiEffect ef = MyObject.GetChildFromAll(canvasResult, "PanelCoin").GetComponent<MyGuiEffect>();
				ef.Viblate(1f, new Vector2(1.1f, 1.1f));
				ef.Bubble(2f, 1f, 0, 2);
				Sound.Play(SE.RESULT_COIN_LEVEL);
				
			}
			break;
		case SCENE.DISP_LEVEL:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				subScene = SCENE.DISP_SCORE;
				sceneCount = 0f;
				textResultLevel.text = level.ToString("0") + " " + Localize.GetText("UnitRank");
				// 1,200 coins at rank 5 gives a score of 6,000.
				score = coins * level;
				
				GameObject resultLevel = GameObject.Instantiate(PfPrtResultDisp);
				resultLevel.transform.position = textResultLevel.gameObject.GetComponent<RectTransform>().position + new Vector3(0,0,-3);
				
				MyGuiEffect ef = MyObject.GetChildFromAll(canvasResult, "PanelLevel").GetComponent<MyGuiEffect>();
				ef.Viblate(1f, new Vector2(1.1f, 1.1f));
				ef.Bubble(2f, 1f, 0, 2);
				Sound.Play(SE.RESULT_COIN_LEVEL);
			}
			break;
		case SCENE.DISP_SCORE:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				subScene = SCENE.ECHO;
				sceneCount = 0f;
				textResultScore.text = score.ToString("#,##0") + " " + Localize.GetText("UnitScore");
				GameObject resultScore = GameObject.Instantiate(PfPrtResultDisp);
				resultScore.transform.position = textResultScore.gameObject.GetComponent<RectTransform>().position + new Vector3(0,0,-3);

				MyGuiEffect ef = MyObject.GetChildFromAll(canvasResult, "PanelScore").GetComponent<MyGuiEffect>();
				ef.Viblate(1f, new Vector2(1.1f, 1.1f));
				ef.Bubble(2f, 1f, 0, 2);
				// The comparison is strict, so equalling the best is not a new record. The
				// leaderboard always receives the stored best, which is the new score when it was
				// beaten.
				if (highScore[difficulty] < score) {
					subScene = SCENE.NEW_RECORD;
					highScore[difficulty] = score;
				}
				Ranking.ReportScore(LEADERBOARD[difficulty], highScore[difficulty]);
				SaveData();
				Sound.Play(SE.RESULT_SCORE);
			}
			break;
		case SCENE.NEW_RECORD:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 1f) {
				subScene = SCENE.ECHO;
				sceneCount = 0f;
				rawResultNew.gameObject.SetActive(true);
				GameObject resultNew = GameObject.Instantiate(PfPrtNewRecord);
				resultNew.transform.position = rawResultNew.gameObject.GetComponent<RectTransform>().position + new Vector3(0,0,-3);
				Sound.Play(SE.HIGH_SCORE);
			}
			break;
		case SCENE.ECHO:
			sceneCount += Time.deltaTime;
			if (sceneCount >= 2f) {
				subScene = SCENE.FIN;
				sceneCount = 0f;
				// Back and Share unlock here; Leaderboard waits for FIN.
				buttonResultBack.interactable = buttonResultShare.interactable = true;
				advertise.Show();
			}
			break;
		case SCENE.FIN:
			sceneCount += Time.deltaTime;
			// Leaderboard unlocks only once Ranking.successReport is true, and it is checked every
			// frame in FIN.
			if (Ranking.successReport && !buttonResultLeaderboard.interactable) {
				buttonResultLeaderboard.interactable =true;
			}
			break;
		}
	}

	public static bool ToHint(Hint hnt, Vector3 pos, GameObject obj = null, bool flgFrc = false) {
		// If the hint was already shown, it returns false and changes nothing unless flgFrc forces
		// it. Otherwise it saves the scene in beforeScene, enters HINT with IsPause set, and shows
		// the text key in a balloon on scrSignboard[1], anchored to obj when given or else to pos.
		// It then sets the flag and returns true, and callers try other hints based on that
		// result.
		if (flgHint[(int)hnt] && !flgFrc) return false;
		beforeScene = scene;
		scene = SCENE.HINT;
		IsPause = true;
		sceneCount = 0;
		
		string str = string.Empty;
		float cntr = 0;
		
		switch (hnt) {
		case Hint.BOMB:
			str = "Bomb";
			break;
		case Hint.BOMB_TIME:
			str = "BombTime";
			break;
		case Hint.BOMB_TOUCH:
			str = "BombTouch";
			break;
		case Hint.CANT_KILL:
			str = "CantKill";
			break;
		case Hint.COIN:
			str = "Coin";
			break;
		case Hint.THROUGH:
			str = "Through";
			break;
		case Hint.EDGE:
			str = "Edge";
			break;
		case Hint.HEAD:
			str = "Head";
			break;
		case Hint.LEVEL_UP:
			str = "LevelUp";
			break;
		case Hint.NINJA:
			str = "Ninja";
			// Only NINJA sets cntr, which selects the BalloonSetup overload that takes a (0.5,
			// 0.75) anchor.
			cntr = 0.75f;
			break;
		case Hint.SWAP:
			str = "Swap";
			break;
		}
		if (obj == null) {
			if (cntr == 0) {
				MUI.BalloonSetup(scrSignboard[1], str, pos, 6f);
			} else {
				MUI.BalloonSetup(scrSignboard[1], str, new Vector2(0.50f, cntr), pos, 6f);
			}
		} else {
			if (cntr == 0) {
				MUI.BalloonSetup(scrSignboard[1], str, obj, 6f);
			} else {
				MUI.BalloonSetup(scrSignboard[1], str, new Vector2(0.5f, cntr), obj, 6f);
			}
		}
		Sound.Play(Sound.SE.TIPS);
		flgHint[(int)hnt] = true;
		return true;
	}

	void Update_Hint() {
		// Input is ignored for the first five seconds, then the tap indicator appears. A release
		// restores the saved scene, clears the balloon and locks touch for 0.25. Returning to
		// STILL with sceneCount already past 5 resumes play on the next frame, since STILL ends at
		// 0.5.
		sceneCount += Time.deltaTime;
		if (sceneCount <= 5) return;
		if (!indicatorTap.enabled) indicatorTap.SetActive(true);
		if (Input.GetMouseButtonUp(0)) {
			IsPause = false;
			touchLock = 0.25f;
			scene = beforeScene;
			scrSignboard[1].Init();
			indicatorTap.SetActive(false);
			Sound.Play(Sound.SE.CLICK);
			MUI.FadeIn(1, Color.white);
		}
	}

	static void ToPause() {
		
		// While paused, the share text falls back to the app title, and physics sleeps until
		// Continue.
		scene = SCENE.PAUSE;
		MIO.tweetText = Localize.GetText("AppTitle");
		SleepAllObject();
		canvasPause.FadeIn();
		Sound.Play(Sound.SE.PAUSE);
	}

	void Update_Pause() {
		switch (canvasPause.GetPushButton()) {
		// GiveUp only opens a confirmation; the ConfirmGiveup case in Update_GUI goes to the
		// title. Continue restores GAME, wakes physics and locks touch for 0.25.
		case "GiveUp":
			MUI.DialogSetup("ConfirmGiveup", Localize.GetText("ConfirmGiveup"), "MyDialog", new string[]{"{Yes", "{No(120)|"});
			Sound.Play (Sound.SE.DECIDE);
			break;
		case "Continue":
			canvasPause.FadeOut();
			Sound.Play (Sound.SE.DECIDE);
			menuButton.Release();
			touchLock = 0.25f;
			scene = SCENE.GAME;
			WakeUpAllObject();
			break;
		}
	}

	public static void ToHelp(bool Flg = false) {
		// Saves the scene that Update_GUI returns to on close, clears any hint balloon and tap
		// indicator, sleeps physics and hides the ad while help is open.
		beforeScene = scene;
		scene = SCENE.HELP;
		scrSignboard[1].Init();
		indicatorTap.SetActive(false);
		SleepAllObject();
		MUI.DialogSetup("Help", string.Empty, "MyHelp", new string[]{"@Close"});
		Sound.Play(Sound.SE.PAUSE);
		advertise.Hide();
	}
	/// <summary>
	/// Passed by reference to DialogSetup for the language menu.
	/// </summary>
	static GameObject menuLanguageChange = null;
	public static void ToLanguageChange() {
		moaiButton.Push();
		Sound.Play(Sound.SE.PAUSE);
		// The nine entries that are not "-" line up in order with the results "0" to "8" in the
		// Language case of Update_GUI.
		MUI.DialogSetup("Language", ref menuLanguageChange, string.Empty, "MyDialog", new string[]{"English", "日本語(80)|", "-", "Español", "Français(80)|", "-", "Indonesia", "中文(简体)(80)|", "-", "中文(繁體)", "한국어(80)|", "-", "@Cancel(80)|"});
	}

	public static void ToQuit() {
		// Update stays in QUIT for one second before Application.Quit, while this fade runs.
		scene = SCENE.QUIT;
		MUI.FadeOut(1, Color.black);
	}
	
	static void TelopLevelStart(int lvl) {
		// Signboard 0 fades in at once, plays the start sound at 0.5, zooms and rotates from 3.5,
		// fades out from 4 and ends at 5. AddPeriod gets 1 at the start level and 4 for a rank-up,
		// and Update_Generate drops nothing until this signboard's IsPeriod holds.
		float waitStart = 4f;
		if (lvl == startLevel[difficulty]) {
			scrSignboard[0].SetMaterial("GameStart" + Localize.footer);
			waitStart = 1f;
		} else {
			scrSignboard[0].SetMaterial("RankUp" + Localize.footer);
		}
		scrSignboard[0].Init(new Vector3(0.5f, 0.5f, 10f));
		scrSignboard[0].SetScaleFitX(0.9f);
		scrSignboard[0].AddFadeIn(0f, 0f);
		scrSignboard[0].AddSound(0.5f, SE.START);
		scrSignboard[0].AddZoom(3.5f, 1.5f, new Vector3(1.5f,1.5f,1.5f));
		scrSignboard[0].AddRotate(3.5f, 2f, new Vector3(0,0,45));
		scrSignboard[0].AddFadeOut(4f, 1f);
		scrSignboard[0].AddPeriod(waitStart);
		scrSignboard[0].AddEnd(5f);
		
		// The intro material is "Introduce/Level_" plus the two-digit level: Level_06s at Leader's
		// start, Level_07 on reaching rank 7.
		if (lvl == startLevel[difficulty]) {
			scrSignboard[1].SetMaterial("Introduce/Level_" + lvl.ToString("00") + "s");
		} else {
			scrSignboard[1].SetMaterial("Introduce/Level_" + lvl.ToString("00"));
		}
		scrSignboard[1].Init(new Vector3(1.5f, 0.4f, 10f));
		scrSignboard[1].SetScaleFitX(0.9f);
		scrSignboard[1].AddFadeIn(0f, 0f);
		scrSignboard[1].AddMove(0f, 0.5f, new Vector3(0.5f, 0.4f, 10f));
		scrSignboard[1].AddMove(4f, 1f, new Vector3(0.5f, 0.3f, 10f));
		scrSignboard[1].AddFadeOut(4.5f, 0.5f);
		scrSignboard[1].AddEnd(5f);
	}

	public static void ComboReset() {
		// Praise tiers by streak are 5+ Good, 10+ Great, 15+ Fantastic and 20+ Marvelous, and the
		// tier index 0 to 3 offsets from SE.COMBO; a streak of 12 plays the Great sound. Below 5
		// the streak ends silently, and comboCount -1 marks that no streak is running.
		int numCombo = -1;
		string strCombo = string.Empty;
		if (combo >= 20) {
			numCombo = 3;
			strCombo = "Marvelous!";
		} else if (combo >= 15) {
			numCombo = 2;
			strCombo = "Fantastic!";
		} else if (combo >= 10) {
			numCombo = 1;
			strCombo = "Great!";
		} else if (combo >= 5) {
			numCombo = 0;
			strCombo = "Good!";
		}
		
		if (numCombo >= 0) {
			Sound.Play(SE.COMBO + numCombo);
			Popup popup = Instantiate(PfPopComboPraise).GetComponent<Popup>();
			popup.Set(new Vector2(1.0f, 0.9f),strCombo);
		}
		
		combo = 0;
		comboCount = -1;
	}
	
	public static void ComboUp() {
		// Each hit resets the streak window to 1.25 s. From the second hit on, older Combo-tagged
		// popups are destroyed and a new "n Hit!" popup is shown.
		combo++;
		comboCount = 1.25f;
		
		if (combo <= 1) return;
		
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Combo");
		foreach(GameObject go in obj) {
			Destroy(go);
		}
		
		Popup popup = Instantiate(PfPopCombo).GetComponent<Popup>();
		popup.Set(new Vector2(0f, 0.9f), combo.ToString() + " Hit!");
	}

	public static void CoinsDisp(int addCoin) {
		// The total is capped at MAX_COINS, so 199,999,990 plus 100 shows 199,999,999. Japanese
		// appends 両, other languages prefix ●.
		coins = Mathf.Min(coins + addCoin, MAX_COINS);
		if (Localize.language == SystemLanguage.Japanese) {
			txtCoins.text = coins.ToString("#,##0") + "両";
		} else {
			txtCoins.text = "●" + coins.ToString("#,##0");
		}
	}

	public static void DispDamageBySword(float angA, float angB) {
		// The start rotation is random between angA and angB degrees converted to radians;
		// ToGameStart's 90, 90 gives a fixed π/2.
		Vector3 center = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		GameObject sword = Instantiate(PfPrtBySword);
		sword.transform.position = new Vector3(center.x, center.y, -4f);
		ParticleSystem.MainModule mainModule = sword.GetComponent<ParticleSystem>().main;
		mainModule.startRotation = UnityEngine.Random.Range(angA * Mathf.Deg2Rad, angB * Mathf.Deg2Rad);
		Sound.Play(SE.DAMAGE_BY_SWORD);
	}
			          
	public static void DispDamageByShuriken() {
		Vector3 center = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		GameObject shuriken = Instantiate(PfPrtByShuriken);
		shuriken.transform.position = new Vector3(center.x, center.y, -4f);
		ParticleSystem.MainModule mainModule = shuriken.GetComponent<ParticleSystem>().main;
		mainModule.startRotation = UnityEngine.Random.Range(0f, 360f);
		Sound.Play(SE.DAMAGE_BY_SHURIKEN);
	}

	//	データセット
	void DataSet() {
		// Rows for levels 3 to 10. Colours rise from 3 to 10, the head rate from 0 to 7 and the
		// bomb cap falls from 10 to 7. The bomb rate is 20 for level 3, 15 for level 4 and 10 from
		// level 5.
		int i = 0;
		SetStageData(i++, 3, 0f, 20f, 10);
		SetStageData(i++, 4, 0f, 15f, 9);
		SetStageData(i++, 5, 0f, 10f, 9);
		SetStageData(i++, 6, 3f, 10f, 8);
		SetStageData(i++, 7, 4f, 10f, 8);
		SetStageData(i++, 8, 5f, 10f, 7);
		SetStageData(i++, 9, 6f, 10f, 7);
		SetStageData(i++, 10, 7f, 10f, 7);
	}

	//	ステージ設定データなどセット
	void SetStageData(int num, int cols, float rateHead, float rateBomb, int maxBomb) {
		// The title comes from localization keys Stage1 to Stage8, from num + 1.
		dataStage newDat = new dataStage();
		newDat.colors =		cols;
		newDat.rateHead =   rateHead;
		newDat.rateBomb =   rateBomb;
		newDat.maxBomb =    maxBomb;
		newDat.Title =      Localize.GetText("Stage" + (num + 1).ToString());
		stage[num] =        newDat;
	}

	static void SetStageParameter(int lvl) {
		// Reads row lvl - MIN_LEVEL, so callers must keep lvl within 3 to 10, as LevelChange does.
		nowColors =			stage[lvl - MIN_LEVEL].colors;
		stageRateHead =		stage[lvl - MIN_LEVEL].rateHead;
		stageRateBomb =		stage[lvl - MIN_LEVEL].rateBomb;
		stageMaxBomb =		stage[lvl - MIN_LEVEL].maxBomb;
	}

	void OnApplicationPause(bool pause) {
		if (pause) SetLocalNotification();
	}

	void OnApplicationQuit() {
		SetLocalNotification();
	}

	public static void SetLocalNotification() {
		// Once a schedule succeeds, locked stops further scheduling. The time is 4 to 7 days ahead
		// (the int Range excludes 8), at an hour from 8 to 20 and a minute from 0 to 59.
		if (MyNotify.locked) {
			return;
		}
		DateTime stamp = DateTime.Now.AddDays(UnityEngine.Random.Range(4,8));
		stamp = new DateTime(stamp.Year, stamp.Month, stamp.Day, UnityEngine.Random.Range(8, 21), 0, 0);
		stamp = stamp.AddMinutes (UnityEngine.Random.Range (0, 60));
		
		string t = Localize.GetTextMulti ("NotifyTicker");
		string b = Localize.GetTextMulti ("NotifyBody");

		if (MyNotify.Schedule(0, stamp, t, b, 0)) {
			print(t + "/" + b + "(" + stamp.ToString() + ")");
			MyNotify.locked = true;
		}
	}
	
	static string GetTweetText(bool flg1st = false) {
		// First-time text returns unchanged; otherwise "<%%Score>" is replaced with the score
		// without separators, such as 6000.
		string str = string.Empty;
		if (flg1st) {
			str = Localize.GetText("TweetText1st");
		} else {
			str = Localize.GetText("TweetText");
		}
		
		if (flg1st) return 	str;
		str = str.Replace("<%%Score>", score.ToString("0"));
		return	str;
	}

//	SE設定
	public static void SetSound() {
		// Binds each SE value to a clip path with two numeric parameters; COMBO + 1 to + 3 fill
		// the slots that MAX reserves.
		Sound.Set(SE.CHAIN_SELECT,			"ChainSelect",					1.0f, 1.0f);
		Sound.Set(SE.CHAIN_ITEM,			"ChainItem",					1.0f, 1.0f);
		Sound.Set(SE.ERASURE,				"Erasure",						1.0f, 1.0f);
		Sound.Set(SE.SWAP,					"Swap",							1.0f, 1.0f);
		Sound.Set(SE.BUMP,					"Bump",							1.0f, 1.0f);
		Sound.Set(SE.GAME_OVER,				"GameOver",						1.0f, 1.0f);
		Sound.Set(SE.GAME_OVER_START,		"GameOverStart",				1.0f, 1.0f);
		Sound.Set(SE.GAME_OVER_START_BEEP,	"GameOverStartBeep",			1.0f, 1.0f);
		Sound.Set(SE.SLASH,					"Slash",						1.0f, 1.0f);
		Sound.Set(SE.ENEMY_DEAD,			"EnemyDead",					5.0f, 1.0f);
		Sound.Set(SE.ENEMY_DEAD_HEAD,		"EnemyDeadHead",				1.0f, 1.0f);
		Sound.Set(SE.EXPLOSION,				"Explosion",					1.0f, 1.0f);
		Sound.Set(SE.HEAL,					"Heal",							1.0f, 1.0f);
		Sound.Set(SE.HIGH_SCORE,			"HighScore",					1.0f, 1.0f);
		Sound.Set(SE.ESCAPE_BOMB,			"EscapeBomb",					1.0f, 1.0f);
		Sound.Set(SE.DAMAGE_BY_SWORD,		"DamageBySword",				1.0f, 1.0f);
		Sound.Set(SE.DAMAGE_BY_SHURIKEN,	"DamageByShuriken",				1.0f, 1.0f);
		Sound.Set(SE.COIN_SMALL,			"Coin/Coin_Small",				1.0f, 1.0f);
		Sound.Set(SE.COIN_MIDDLE,			"Coin/Coin_Middle",				1.0f, 1.0f);
		Sound.Set(SE.COIN_LARGE,			"Coin/Coin_Large",				1.0f, 1.0f);
		Sound.Set(SE.TITLE_CALL,			"TitleCall",					1.0f, 1.0f);
		Sound.Set(SE.START,					"StageStart",					0.7f, 1.0f);
		Sound.Set(SE.EXPLODE_BOMB,			"ExplodeBomb",					1.0f, 1.0f);
		Sound.Set(SE.RESULT_COIN_LEVEL,		"ResultCoinLevel",				1.0f, 1.0f);
		Sound.Set(SE.RESULT_SCORE,			"ResultScore",					1.0f, 1.0f);
		Sound.Set(SE.BOMB_COUNT,			"BombCount",					1.0f, 1.0f);
		Sound.Set(SE.FUZZ,					"Fuzz",							1.0f, 1.0f);
		Sound.Set(SE.COMBO,					"Combo/0_Good",					1.0f, 1.0f);
		Sound.Set(SE.COMBO + 1,				"Combo/1_Great",				1.0f, 1.0f);
		Sound.Set(SE.COMBO + 2,				"Combo/2_Fantastic",			1.0f, 1.0f);
		Sound.Set(SE.COMBO + 3,				"Combo/3_Marvelous",			1.0f, 1.0f);
	}

	public static void SetMusic() {
		Music.Set(BGM.TITLE,					"Title",					1.0f, 1.0f, true);
		Music.Set(BGM.BGM,						"BGM",						1.0f, 1.0f, true);
	}
	
//	データ保存ロード
	static void SaveData() {
		// Hint flags are stored as 0 or 1 under keys "Hint 0" to "Hint 10", and PlayerPrefs.Save
		// writes everything out.
		PlayerPrefs.SetInt("HighScore_Easy", highScore[0]);
		PlayerPrefs.SetInt("HighScore_Normal", highScore[1]);
		PlayerPrefs.SetInt("HighScore_Hard", highScore[2]);
		for (int i = 0; i < flgHint.Length; i++) PlayerPrefs.SetInt("Hint " + i.ToString(), Convert.ToInt32(flgHint[i]));
		PlayerPrefs.Save();
	}

	static void LoadData() {
		// Missing keys read as 0, so a fresh install starts with zero high scores and every hint
		// unseen.
		highScore[0] = PlayerPrefs.GetInt("HighScore_Easy", 0);
		highScore[1] = PlayerPrefs.GetInt("HighScore_Normal", 0);
		highScore[2] = PlayerPrefs.GetInt("HighScore_Hard", 0);
		for (int i = 0; i < flgHint.Length; i++) flgHint[i] = Convert.ToBoolean(PlayerPrefs.GetInt("Hint " + i.ToString(), 0));
	}

	static void InitHint() {
		// Clears every hint flag and saves at once, so the reset survives a restart.
		for (int i = 0; i < flgHint.Length; i++) flgHint[i] = false;
		SaveData();
	}

	static bool CheckHinted() {
		// True as soon as any hint flag is set; false when all are clear.
		for (int i = 0; i < flgHint.Length; i++) if (flgHint[i]) return true;
		return false;
	}
}
