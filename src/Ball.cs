/*
 * Runs each falling piece of the board, which can be a colored character, a coin or a bomb. SetUp
 * picks its kind, Start adds its shadow, head mark and coin material, and Update advances its
 * timers, eye and face motion, bomb fuse and chain selection. Pieces share chain state through the
 * static fields Game.cursorColor, Game.chainCount and Game.selectOrder. Damage starts a shrink
 * that ends in Dead, and Dead turns a character into a coin whose value comes from lastChain.
 * Coins and bombs that touch the floor leave through Escape, and a bomb whose fuse runs out or
 * that is touched calls ExplodeStart, which asks Game for game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
	public enum COLOR
	{
		  NON = -1
		, RED = 0, GREEN = 1, BLUE = 2, YELLOW = 3, PURPLE = 4, PINK = 5, SKYBLUE = 6, WHITE = 7, BLACK = 8, ORANGE = 9
		, BOMB = 10
		, PASS = 100, WILDCARD, ITEM
		, MAX
	}
	public enum TYPE
	{
		  NINJA = 0
		, COIN_0001, COIN_0005, COIN_0010, COIN_0100, COIN_1000
		, BOMB
		, MAX
	}
	public enum MODE
	{
		  NOP = 0				// 論理上のアクション
		, COUNT_DOWN			// 爆発カウントダウン
		, EXPLOSION				// 爆発
	}
	public enum CHAIN
	{
		  SELECT = 0
		, RELEASE
		, PASS
	}

	public TYPE				type;
	public MODE				mode;
	/// <summary>
	/// Seconds left on a bomb's fuse; Start sets it to COUNT_DOWN_START and Update lowers it while
	/// mode is COUNT_DOWN.
	/// </summary>
	public float			count;

	/// <summary>
	/// Lowest countdown digit shown so far; a digit prefab spawns only when the rounded-up seconds
	/// drop below it, so the first digit shown is 9.
	/// </summary>
	public int				countNumber = 10;

	/// <summary>
	/// World y of the top screen edge, found in Start.
	/// </summary>
	private float			topLine;

	public COLOR			color = COLOR.NON;
	/// <summary>
	/// Stays -1 until the piece joins a chain, then holds its place taken from Game.chainCount;
	/// Update tests chaining only while it is -1, so a piece joins at most once.
	/// </summary>
	public int				chainNumber = -1;

	/// <summary>
	/// ExplodeStart goes on only while this is zero or less, then sets it to 0.01, and the
	/// EXPLOSION mode adds elapsed seconds until COUNT_LIMIT_EXPLODE.
	/// </summary>
	public float			countDown = 0.0f;
	/// <summary>
	/// A negative value means no shrink is running; Damage sets it to 0 and Update moves it toward
	/// 1 second.
	/// </summary>
	private float			sizeCount = -1.0f;
	/// <summary>
	/// A negative value means no fade is running; Start sets it to 0 for coins only.
	/// </summary>
	private float			fadeCount = -1.0f;

	/// <summary>
	/// When a head character dies by itself, Dead also kills every other character of its color.
	/// </summary>
	public bool IsHead;
	private GameObject      objHead;

	/// <summary>
	/// Chain size that picks the coin value in ChangeCoin; Damage copies Game.combo into it.
	/// </summary>
	public int				lastChain;

	/// <summary>
	/// Set by LockOn; while true, CheckChain answers PASS.
	/// </summary>
	private bool			IsLockOn;

	public GameObject objEyes;
	public GameObject objFace;					// 顔
	public GameObject objFur;					// マフラー

	private GameObject		objShadow;

	// Properties
	private Renderer		cmpRen;

	private ParticleSystem	cmpPar;

	// Common
	const float COUNT_DOWN_START = 30.0f;			// 演出開始時間
	const float COUNT_LIMIT_EXPLODE = 2.0f;			// 演出が始まってから爆発が開始するまで
	const float MAX_BOMB_SPARK_SIZE = 2.0f;			// 爆弾の火花の最大サイズ

	private Vector3			eyeTo;					// 目の移動量
	/// <summary>
	/// SmoothDamp velocity for the eyes; it must keep its value between frames for the easing to
	/// stay smooth.
	/// </summary>
	private Vector3			vel;					// 目の移動量

	/// <summary>
	/// Last attached particle system; the 15 second warning sets it, and ExplodeStart later
	/// overwrites it.
	/// </summary>
	private ParticleSystem	objCountDown;			// スパークのポインタ
	private bool			signDisplayed;			// スパークが出たかどうか
	private float			cntBubble;				// 顔のブルブル用力
	/// <summary>
	/// Eye offset distance; SetUp sets it only for characters.
	/// </summary>
	private float			eyeRange;				// めの可動範囲（対象物との距離を調整するため）

	//===========================================================
	// 消滅時演出用
	private float			sizeFr;
	private float			sizeTo;
	private float			fadeFr;
	private float			fadeTo;

	//===========================================================
	// 初期化
	//===========================================================
	private void Start ()
	{
		cmpRen = GetComponent<Renderer> ();
		// Viewport point (0,1) is the top-left screen corner, so its world y is the top edge.
		Vector3 v = Camera.main.ViewportToWorldPoint (new Vector3 (0.0f, 1.0f, 0.0f));
		topLine = v.y;

		// SetUp called right after Instantiate runs before Start, so the IsHead value it chose is
		// the one used here.
		if (IsHead)
		{
			objHead = Instantiate (Game.PfHeadMark);
			objHead.transform.parent = this.gameObject.transform;
			objHead.transform.localPosition = new Vector3 (0, 0.2f, -1f);
			objHead.transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		// コインマテリアル設定
		int n = -1;
		// Maps coin types to PfMatCoin indices 0 to 4; every other type leaves n at -1.
		switch (type)
		{
		case TYPE.COIN_0001: n = 0; break;
		case TYPE.COIN_0005: n = 1; break;
		case TYPE.COIN_0010: n = 2; break;
		case TYPE.COIN_0100: n = 3; break;
		case TYPE.COIN_1000: n = 4; break;
		}
		if (0 <= n)
		{
			// A copied material lets the tint fade of one coin leave other coins alone.
			Material m = Instantiate (Game.PfMatCoin [n]);
			cmpRen.material = m;

			// Coins fade their tint alpha from 0.5 to 0.25, and then out, over the fadeCount
			// timeline in Update.
			fadeFr = 0.5f;
			fadeTo = 0.25f;
			fadeCount = 0;
		}

		// 影生成
		if (n < 0)
		{
			// The shadow is a separate root object, so Update moves it each frame and OnDestroy
			// removes it.
			objShadow = Instantiate (Game.PfShadow);
			objShadow.name = "Shadow";
			objShadow.transform.position = this.transform.position + new Vector3 (0.2f, -0.3f, 1.0f);
		}

		if (type == TYPE.BOMB)
		{
			// A bomb prefab must hold its spark particle system at child 0 of child 0.
			cmpPar = this.transform.GetChild (0).GetChild (0).GetComponent<ParticleSystem>();
			mode = MODE.COUNT_DOWN;
			count = COUNT_DOWN_START;
		}
	}

	//===========================================================
	// システム
	//===========================================================
	private void Update ()
	{
		// 影
		if (objShadow != null)
		{
			// Runs before the pause check, so shadows keep following while the game is paused.
			objShadow.transform.position = this.transform.position + new Vector3 (0.2f, -0.3f, 1.0f);
			objShadow.transform.localScale = this.transform.localScale * 1.2f;
		}

		// ポーズ中
		if (Game.scene == Game.SCENE.PAUSE || Game.scene == Game.SCENE.HINT || Game.scene == Game.SCENE.HELP) {
			return;
		}

		//--------------------------------------------------------------
		// ダイアログなど
		if (MUI.IsDialog)
		{
			return;
		}

		// 画面外に落ちた
		if (this.gameObject.transform.position.y < -5.0f)
		{
			// Pieces that fall below y -5 are removed.
			Destroy (this.gameObject);
			return;
		}

		// 頭にマークを表示し、クルクルと回転させる
		if (IsHead)
		{
			objHead.transform.localEulerAngles = new Vector3 (0, 0, objHead.transform.localEulerAngles.z + Time.deltaTime * 100f);
		}

		// 目のアニメーション
		if (objEyes != null)
		{
			Vector3 to = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Putting the pointer at the piece's own depth makes the eye direction lie in the
			// screen plane.
			to = new Vector3 (to.x, to.y, this.transform.position.z);

			// 近づく
			Vector3 end = Vector3.Normalize (to - this.transform.position) * eyeRange * this.transform.lossyScale.x;
			end = new Vector3 (end.x, end.y, 0.0f);
			end = this.transform.position + end;

			// Eases with 0.11 seconds smoothing and at most 1 unit per second, then pins local z
			// at -0.1 so the eyes stay in front of the body.
			objEyes.transform.position = Vector3.SmoothDamp (objEyes.transform.position, end, ref vel, 0.11f, 1.0f, Time.deltaTime);
			objEyes.transform.localPosition = new Vector3 (
				  objEyes.transform.localPosition.x
				, objEyes.transform.localPosition.y
				, -0.1f
			);
		}

		// 顔アニメーション
		if (objFace != null)
		{
			cntBubble += Time.deltaTime;

			// Sine on x and cosine on y make the face wobble by ±5 percent out of phase, one cycle
			// about every 1.26 seconds.
			float x = 1.0f + Mathf.Sin (cntBubble * 5.0f * 1.0f) * 0.05f;
			float y = 1.0f + Mathf.Cos (cntBubble * 5.0f * 1.0f) * 0.05f;

			objFace.transform.localScale = new Vector3 (x, y, 1.0f);
		}

		//--------------------------------------------------------------
		// サイズ 縮小
		if (0 <= sizeCount)
		{
			// Eases the scale from sizeFr toward 0 over one second.
			float e = Mathf.SmoothStep (sizeFr, sizeTo, sizeCount);
			this.transform.localScale = new Vector3 (e, e, e);

			sizeCount += Time.deltaTime;
			if (1.0f <= sizeCount)
			{
				sizeCount = -1.0f;
			}

			// 削除
			if (e <= 1.0f)
			{
				Dead (true);
				return;
			}
		}

		// 透過
		if (0 <= fadeCount)
		{
			// Coin fade timeline: from 5 to 6 seconds the alpha eases from 0.5 to 0.25, from 6 to
			// 20 it is set to 0.25 once (fadeFr guards repeats), from 20 to 30 it falls linearly
			// to 0, and at 30 the coin is destroyed.
			if (5 <= fadeCount && fadeCount < 6)
			{
				float e = Mathf.SmoothStep (fadeFr, fadeTo, fadeCount - 5);
				cmpRen.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, e));
			}
			else if (6 <= fadeCount && fadeCount < 20 && fadeFr != 0.25f)
			{
				cmpRen.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, 0.25f));
				fadeFr = 0.25f;
			}
			else if (20 <= fadeCount && fadeCount < 30.0f)
			{
				float e = Mathf.Lerp (0.25f, 0.0f, (fadeCount - 20.0f) / 10.0f);
				cmpRen.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, e));
			}

			fadeCount += Time.deltaTime;
			if (30.0f <= fadeCount)
			{
				Destroy (this.gameObject);
				return;
			}
		}

		//--------------------------------------------------------------
		// 爆弾オブジェクトならカウントダウンアク
		if (type == TYPE.BOMB)
		{
			switch (mode)
			{
			case MODE.COUNT_DOWN:
				count -= Time.deltaTime;

				// 火花のサイズを変更
				ParticleSystem.MainModule main = cmpPar.main;
				// Spark size grows linearly from 0.5 with 30 seconds left to 2.0 at zero; with 15
				// seconds left it is 1.25.
				main.startSize = 0.5f + 1.5f * (COUNT_DOWN_START - count) / COUNT_DOWN_START;

				// カウントダウン表示
				int num = (int)count + 1;
				if (num < countNumber)
				{
					Instantiate (Game.PfCountDown [num - 1], this.transform.position + new Vector3 (0.0f, 0.0f, -5.0f), new Quaternion ());
					countNumber = num;
				}

				// 残り時間が少なくなってきた
				if (count <= 15 && !signDisplayed)
				{
					GameObject obj = Instantiate (Game.PfPrtCountDown);
					obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
					obj.transform.parent = this.gameObject.transform;
					objCountDown = obj.GetComponent<ParticleSystem> ();
					main = objCountDown.main;
					main.startSize = this.transform.localScale.x;
					signDisplayed = true;
				}

				// 残り時間が極僅か
				if (count <= 5)
				{
					// Set on every frame once 5 seconds or fewer remain.
					Game.nowPinch = true;
				}

				if (count <= 0)
				{
					// ExplodeStart switches mode to EXPLOSION when it goes on, which stops this
					// branch.
					ExplodeStart ("Time");
				}

				break;
			case MODE.EXPLOSION:
				countDown += Time.deltaTime;
				// After ExplodeStart the bomb waits COUNT_LIMIT_EXPLODE seconds, then Explode
				// destroys it.
				if (COUNT_LIMIT_EXPLODE <= countDown)
				{
					Explode ();
					return;
				}
				break;
			}
		}

		//--------------------------------------------------------------
		// 複数マーキング
		if (MyTouch.selectedGameObject == gameObject && (Game.scene == Game.SCENE.GAME || Game.scene == Game.SCENE.STILL))
		{
			if (Game.IsTouch && chainNumber == -1)
			{
				switch (this.CheckChain ())
				{
				case CHAIN.SELECT:
					Selected ();
					break;

				case CHAIN.RELEASE:
					// Counts the "Falls" pieces that carry a "ChainSelect" child, which Selected
					// adds; with exactly one, that piece is swapped with this one before the
					// release.
					int no = 0;
					GameObject pre = null;
					GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("Falls");
					foreach (GameObject v in gameObjects)
					{
						for (int i=0; i<v.transform.childCount; i++)
						{
							if (v.transform.GetChild (i).name != "ChainSelect") continue;
							pre = v;
							no++;
							break;
						}
					}

					if (no == 1)
					{
						Game.Swap (pre, gameObject);
						Game.Release (false);
					}
					else
					{
						Game.Release (true);
					}
					break;

				case CHAIN.PASS:
					break;
				}
			}
			else if (color == COLOR.BOMB)
			{
				ExplodeStart ("Touch");
			}
		}
	}

	//===========================================================
	// 衝突
	//===========================================================
	private void OnCollisionEnter (Collision collision)
	{
		if (Game.scene == Game.SCENE.GAMEOVER)
		{
			return;
		}

		// さずを爆弾またはコインなら逃げる
		if (type == TYPE.BOMB || (TYPE.COIN_0001 <= type && type <= TYPE.COIN_1000))
		{
			if (collision.collider.name == "Floor")
			{
				Escape ();
				return;
			}
		}

		// 衝撃が小さい
		if (collision.relativeVelocity.magnitude < 5.0f)
		{
			return;
		}
		// The last argument grows from 0 at speed 5 to 0.5 at speed 10 and above; speed 7.5 gives
		// 0.25.
		Sound.Play (Game.SE.FUZZ, 1.0f, Mathf.Min ((collision.relativeVelocity.magnitude - 5.0f) / 5.0f, 1.0f) / 2.0f);

		// 衝突情報がない
		if (collision.contacts.Length <= 0)
		{
			return;
		}

		// 特定オブジェクトならエフェクトを出さない
		if (type == TYPE.BOMB || (TYPE.COIN_0001 <= type && type <= TYPE.COIN_1000))
		{
			return;
		}

		// エフェクト表示
		GameObject obj = Instantiate (Game.PfPrtBound, collision.contacts [0].point, new Quaternion ());
		ParticleSystem par = obj.GetComponent<ParticleSystem> ();
		obj.transform.eulerAngles = new Vector3 (0, 0, Vector2.Angle (gameObject.transform.position, collision.collider.transform.position));

		ParticleSystem.MainModule main = par.main;
		// Only characters reach this line, so color is one of the character colors indexing
		// ninjaColor.
		main.startColor = Game.ninjaColor [(int)color];
	}

	//===========================================================
	// 逃げるアクション
	//===========================================================
	private void OnCollisionStay (Collision collision)
	{
		if (Game.scene == Game.SCENE.GAMEOVER)
		{
			return;
		}

		// さずを爆弾またはコインなら逃げる
		if (type == TYPE.BOMB || (TYPE.COIN_0001 <= type && type <= TYPE.COIN_1000))
		{
			// Repeats the floor test so a coin or bomb already resting on the floor still leaves.
			if (collision.collider.name == "Floor")
			{
				Escape ();
				return;
			}
		}
	}

	//===========================================================
	// 破棄
	//===========================================================
	private void OnDestroy ()
	{
		// The shadow is not a child of the piece, so it has to be destroyed along with it.
		Destroy (objShadow);
	}

	//===========================================================
	// チェイン可能か確認
	//===========================================================
	private CHAIN CheckChain ()
	{
		// 引数で指定したアイテムならチェインOK
		if (color == COLOR.BOMB)
		{
			ExplodeStart ("Touch");
			return CHAIN.PASS;
		}

		if (IsLockOn)
		{
			return CHAIN.PASS;
		}

		// COLOR.NON means no chain is active yet, so any piece but a coin can start one.
		if (Game.cursorColor == COLOR.NON && color != COLOR.PASS)
		{
			return CHAIN.SELECT;
		}
		if (Game.cursorColor == color)
		{
			return CHAIN.SELECT;
		}
		if (color == COLOR.PASS)
		{
			return CHAIN.PASS;
		}
		if (Game.cursorColor == COLOR.ITEM && color != COLOR.ITEM)
		{
			return CHAIN.RELEASE;
		}
		if (Game.cursorColor != COLOR.ITEM && color == COLOR.ITEM)
		{
			return CHAIN.RELEASE;
		}
		if (Game.cursorColor == COLOR.WILDCARD || color == COLOR.WILDCARD)
		{
			return CHAIN.SELECT;
		}
		return CHAIN.RELEASE;
	}

	//===========================================================
	// セットアップ
	//===========================================================
	public void SetUp (TYPE typ, COLOR col, float rateHead)
	{
		type = typ;
		// A non-negative rateHead clears IsHead first; a negative one keeps the value already set.
		if (0.0f <= rateHead) IsHead = false;

		if (transform.Find ("Eye") != null)
		{
			objEyes = transform.Find ("Eye").gameObject;
		}
		if (transform.Find ("Face") != null)
		{
			objFace = transform.Find ("Face").gameObject;
		}
		if (transform.Find ("Fur") != null)
		{
			objFur = transform.Find ("Fur").gameObject;
		}

		switch (typ)
		{
		case TYPE.NINJA:
			// rateHead is a percent chance, so 25 makes about one character in four a head.
			if (0.0f <= rateHead) IsHead = UnityEngine.Random.Range (0.0f, 100.0f) < rateHead;
			this.name = "Ball(" + Game.ninjaName [(int)col] + ")";
			color = col;

			// PfMatNinja is indexed by [color, part], with part 0 the body, 1 the eyes, 2 the
			// face, 3 the fur and 4 the locked look used by LockOn.
			gameObject.GetComponent<Renderer> ().material = Game.PfMatNinja [(int)col, 0];			// 全体
			if (Game.PfMatNinja [(int)col, 1] != null && objEyes != null)
			{
				objEyes.GetComponent<Renderer> ().material = Game.PfMatNinja [(int)col, 1];		// 目
			}
			if (Game.PfMatNinja [(int)col, 2] != null && objFace != null)
			{
				objFace.GetComponent<Renderer> ().material = Game.PfMatNinja [(int)col, 2];		// 顔
			}
			if (Game.PfMatNinja [(int)col, 3] != null && objFur != null)
			{
				objFur.GetComponent<Renderer> ().material = Game.PfMatNinja [(int)col, 3];		// 首巻
			}

			eyeRange = Game.ninjaEyeRange [(int)color];
			break;
		case TYPE.COIN_0001: this.name = "Coin_0001"; color = COLOR.PASS; break;
		case TYPE.COIN_0005: this.name = "Coin_0005"; color = COLOR.PASS; break;
		case TYPE.COIN_0010: this.name = "Coin_0010"; color = COLOR.PASS; break;
		case TYPE.COIN_0100: this.name = "Coin_0100"; color = COLOR.PASS; break;
		case TYPE.COIN_1000: this.name = "Coin_1000"; color = COLOR.PASS; break;
		case TYPE.BOMB: this.name = "Bomb"; color = COLOR.BOMB; break;
		}

		// 通常ノーマル用に待機時エフェクトを表示する
		// 稼動時は重いので非表示とする
		if (0.0f <= rateHead) return;

		// Reached only with a negative rateHead, which attaches the idle effect.
		GameObject obj = Instantiate (Game.PfPrtSwap);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = new Vector3 (0.0f, 0.0f, -2.0f);
		ParticleSystem.MainModule main;
		main = obj.transform.GetComponent<ParticleSystem> ().main;
		main.startSize = this.transform.localScale.x * 0.75f;
	}
	/// <summary>
	/// Passes COLOR.NON and a rateHead of 0, so IsHead is cleared and no idle effect is added;
	/// ChangeCoin sets up coins this way.
	/// </summary>
	public void SetUp (TYPE typ)
	{
		this.SetUp (typ, COLOR.NON, 0.0f);
	}

	//===========================================================
	// リアクション
	//===========================================================
	public void Response ()
	{
		switch (type)
		{
		case TYPE.NINJA: this.Damage ()		; break;
		case TYPE.COIN_0001					: break;
		case TYPE.COIN_0005					: break;
		case TYPE.COIN_0010					: break;
		case TYPE.COIN_0100					: break;
		case TYPE.COIN_1000					: break;
		case TYPE.BOMB						: break;
		}
	}

	//===========================================================
	// 攻撃を受けた
	//===========================================================
	public void Damage () 
	{
		// 剣戟エフェクトを表示
		GameObject obj = Instantiate (Game.PfPrtSlash);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
		ParticleSystem.MainModule main;
		main = obj.transform.GetComponent<ParticleSystem> ().main;
		main.startSize = this.transform.localScale.x * 3;

		// 血を飛び散らす
		obj = Instantiate (Game.PfPrtBlood);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
		main = obj.transform.GetComponent<ParticleSystem> ().main;
		main.startSize = this.transform.localScale.x * 3;

		Sound.Play (Game.SE.SLASH, UnityEngine.Random.Range (0.75f, 1.25f));
		// The combo is read when the hit lands, and ChangeCoin later picks the coin value from it.
		lastChain = Game.combo;

		// オブジェクト削除演出開始
		sizeFr = this.transform.localScale.x;
		sizeTo = 0.0f;
		sizeCount = 0.0f;

		return;
	}

	//===========================================================
	// 選択
	//===========================================================
	private void Selected ()
	{
		// 選択エフェクトを表示
		GameObject obj = Instantiate (Game.PfPrtChainSelected);
		ParticleSystem.MainModule main;
		main = obj.transform.GetComponent<ParticleSystem> ().main;
		main.startSize = this.transform.localScale.x;
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
		obj.transform.parent = this.transform;
		// Update's RELEASE scan finds chained pieces by this child name.
		obj.transform.name = "ChainSelect";

		// 最初の選択時のエフェクトを表示
		GameObject objP = Instantiate (Game.PfPrtChainStart);
		ParticleSystem.MainModule mainP;
		mainP = objP.transform.GetComponent<ParticleSystem> ().main;
		mainP.startSize = this.transform.localScale.x;
		objP.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
		objP.transform.parent = this.transform;

		// カーソルカラー設定
		Game.cursorColor = color;

		// チェイン位置設定
		chainNumber = Game.chainCount ++;
		switch (type)
		{
		case TYPE.NINJA: Sound.Play (Game.SE.CHAIN_SELECT	, 0.8f + this.chainNumber * 0.05f); break; 
		case TYPE.BOMB : Sound.Play (Game.SE.CHAIN_ITEM		, 1.0f + this.chainNumber * 0.05f); break; 
		}

		// オブジェクトを選択リストに加える
		GameObject[] newSelectList = new GameObject [Game.selectOrder.Length + 1];
		System.Array.Copy (Game.selectOrder, newSelectList, Game.selectOrder.Length);
		newSelectList [newSelectList.Length - 1] = this.gameObject;
		Game.selectOrder = newSelectList;
	}

	/// 移動禁止
	public void LockOn ()
	{
		// chainNumber goes back to -1, but IsLockOn makes CheckChain return PASS, so the piece
		// cannot rejoin.
		chainNumber = -1;
		IsLockOn = true;
		if (objEyes != null)
		{
			objEyes.SetActive (false);
		}
		if (objFace != null)
		{
			objFace.SetActive (false);
		}
		if (objFur != null)
		{
			objFur.SetActive (false);
		}
		if (objShadow != null)
		{
			objShadow.SetActive (false);
		}

		cmpRen.material = Game.PfMatNinja [(int)color, 4];
	}

	/// 削除アクション
	public void Dead (bool flgMe)
	{
		// 消滅演出
		GameObject obj;
		// flgMe is true when the piece dies from its own shrink and false when a dying head takes
		// it down, so the cascade never repeats.
		if (flgMe && IsHead)
		{
			obj = Instantiate (Game.PfPrtVanishHead);
			obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -1.0f);
			Game.ToStill (Game.SCENE.STILL);
		}
		else
		{
			obj = Instantiate (Game.PfPrtVanish);
			obj.transform.position = this.transform.position;
			ParticleSystem par = obj.GetComponent<ParticleSystem> ();
			ParticleSystem.MainModule main = par.main;
			main.startColor = Game.ninjaColor [(int)color];
			ParticleSystem.ShapeModule shape = par.shape;
			shape.radius = this.transform.localScale.x / 2.0f;
		}

		// このオブジェクトが頭で、かつ死亡ならシャツのオブジェクトは削除
		if (flgMe && IsHead)
		{
			// The count includes this piece and all other pieces; Destroy waits until the end of
			// the frame, so none have gone yet. With 12 pieces each same-colored character gets
			// lastChain 10 and becomes a COIN_0010.
			int count = GameObject.FindGameObjectsWithTag ("Falls").Length;
			foreach (GameObject v in GameObject.FindGameObjectsWithTag ("Falls"))
			{
				if (v == this.gameObject) continue;
				Ball b = v.GetComponent<Ball> ();
				if (b.type == TYPE.NINJA && b.color == this.color)
				{
					b.lastChain = 1;
					if (5 <= count) b.lastChain = 5;
					if (10 <= count) b.lastChain = 10;

					b.Dead (false);
				}
			}
		}

		if (type == TYPE.NINJA)
		{
			ChangeCoin ();
		}

		// Destroy is deferred to the end of the frame, so the sounds below still play.
		Destroy (this.gameObject);

		// 破壊効果音
		Sound.Play (Game.SE.EXPLOSION);
		switch (type)
		{
		case TYPE.NINJA:
			if (IsHead)
				Sound.Play (Game.SE.ENEMY_DEAD_HEAD);
			else
				Sound.Play (Game.SE.ENEMY_DEAD, Random.Range (0.8f, 1.5f));
			break;
		}
	}

	/// 銭形
	private void ChangeCoin ()
	{
		TYPE t;

		// Values: under 4 gives 1, 4 to 7 gives 5, 8 to 11 gives 10, 12 to 14 gives 100, and 15 or
		// more gives 1000.
		if (lastChain < 4) t = TYPE.COIN_0001;
		else if (lastChain < 8) t = TYPE.COIN_0005;
		else if(lastChain < 12) t = TYPE.COIN_0010;
		else if(lastChain < 15) t = TYPE.COIN_0100;
		else t = TYPE.COIN_1000;

		print (chainNumber.ToString ());

		// PfBall is indexed by the TYPE value.
		GameObject obj = Instantiate(Game.PfBall [(int)t]);
		obj.transform.position = this.transform.position;
		obj.transform.localScale = this.transform.localScale;
		obj.transform.eulerAngles = this.transform.eulerAngles;
		obj.name = "Coin";

		// The coin keeps the character's scale but no more than 1.
		if (1f < obj.transform.localScale.x)
		{
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		Ball b = obj.GetComponent<Ball> ();
		b.SetUp (t);
	}

	/// 逃げるアクション
	public void Escape ()
	{
		this.gameObject.AddComponent<Escape> ();

		// The collision handlers call this only for bombs and coins, and each of those cases sets
		// n to a PfEscape index from 0 to 5.
		int n = -1;
		switch (type)
		{
		case TYPE.BOMB			: Sound.Play (Game.SE.ESCAPE_BOMB)			; n = 0; break;
		case TYPE.COIN_0001		: Sound.Play (Game.SE.COIN_SMALL)			; n = 1; Game.CoinsDisp (1)		; break;
		case TYPE.COIN_0005		: Sound.Play (Game.SE.COIN_MIDDLE, 1.0f)	; n = 2; Game.CoinsDisp (5)		; break;
		case TYPE.COIN_0010		: Sound.Play (Game.SE.COIN_MIDDLE, 1.1f)	; n = 3; Game.CoinsDisp (10)	; break;
		case TYPE.COIN_0100		: Sound.Play (Game.SE.COIN_LARGE)			; n = 4; Game.CoinsDisp (100)	; break;
		case TYPE.COIN_1000		: Sound.Play (Game.SE.COIN_LARGE)			; n = 5; Game.CoinsDisp (1000)	; break;
		}

		GameObject obj = Instantiate (Game.PfEscape [n]);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -3.0f);
		obj.transform.localScale = this.transform.localScale;
		obj.transform.eulerAngles = this.transform.eulerAngles;

		Destroy (this.gameObject);
	}

	//===========================================================
	// 爆発カウントダウンの演出開始
	//===========================================================
	private void ExplodeStart (string cause)
	{
		// 演出中はスルー
		if (0.0f < countDown) { return; }

		this.mode = MODE.EXPLOSION;
		count = 0.0f;
		countDown = 0.01f;

		//--------------------------------------------------------------
		// 「触れている間、演出が再生する」系のエフェクト
		GameObject obj;
		obj = Instantiate (Game.PfPrtBombIgnite);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);
		obj.transform.parent = this.gameObject.transform;
		objCountDown = obj.GetComponent<ParticleSystem> ();
		ParticleSystem.MainModule main = objCountDown.main;
		main.startSize = this.transform.localScale.x;

		//--------------------------------------------------------------
		// 「一度しか再生されない」系のエフェクト
		// 効果音はExplodeメソッドで行っている
		obj = Instantiate (Game.PfPrtExplodeShrink);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -1.0f);
		obj.transform.parent = this.gameObject.transform;

		// When the scene is already GAMEOVER the effects still play, but the hint and the game
		// over request are skipped.
		if (Game.scene == Game.SCENE.GAMEOVER) return;

		switch (cause)
		{
		case "Time"		: Game.ToHint (Game.Hint.BOMB_TIME , Vector3.zero, this.gameObject, true)		; break;
		case "Touch"	: Game.ToHint (Game.Hint.BOMB_TOUCH, Vector3.zero, this.gameObject, true)		; break;
		}
		Game.ToGameOver ();
	}

	//===========================================================
	// 爆発カウントダウンの演出中
	//===========================================================
	private void Explode ()
	{
		// 爆発エフェクト
		GameObject obj = Instantiate (Game.PfPrtBombExplode);
		obj.transform.position = this.transform.position + new Vector3 (0.0f, 0.0f, -0.5f);

		// ゲームオーバの際は効果音を入れない
		if (Game.subScene != Game.SCENE.FIN)
		{
			Sound.Play (Game.SE.EXPLODE_BOMB);
		}

		Destroy (this.gameObject);
	}
}
