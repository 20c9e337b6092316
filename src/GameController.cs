using UnityEngine;
using System;
using System.Collections.Generic;

// ゲームのマネージャクラスです。
//
public class GameController : GameControllerBase
{
	//-------------------------------------------------
	// 定義

	// ゲームシーン処理用状態
	//
	public enum STATE
	{
		WAIT = 0,	// 待機中
		INIT,		// 初期化
		READY,		// 準備
		START,		// ゲーム開始前
		PLAYING,	// ゲーム中
		PAUSE,		// ポーズ中
		DEAD,		// 死中
		RESULT,		// ゲーム終了
		NUM,		// 状態の数
	};

	//-------------------------------------------------
	// メンバー変数

	// 全体のゲームステート（シーン）
	//
	private StateManager<STATE, GameController> m_StateManager = new StateManager<STATE, GameController>();
	
	// ポーズ
	//
	public static bool Pause = false;

	// ゲームUIカメラ
	//
	public static Camera GameUICamera = null;

	// クリアカメラ
	//
	public static Camera ClearCamera = null;

	// メニューへ戻る
	//
	public static bool GoMenuFlag = false;

	// ゲートオブジェクト
	//
	public static GameObject GateObject = null;

	// ランキング用にゲームプレイ時間を比較用
	//
	public static bool RankingFlag = false;

	// ゲームUIルート
	//
	private GameObject m_GameUIRoot = null;

	// ステージルート
	//
	private GameObject m_StageRoot = null;

	// セットルート
	//
	private GameObject m_SetRoot = null;

	// コインフォント
	//
	private exSpriteFont m_CoinFont = null;

	// 距離フォント
	//
	private exSpriteFont m_DistanceFont = null;

	// プレイヤースクリプト参照用
	//
	private Player m_Player = null;

	// プレイヤーコリジョンスクリプト参照用
	//
	private PlayerCollider m_PlayerCollider = null;

	// 馬オブジェクト参照用
	//
	private GameObject m_Horse = null;

	// ステージカメラ
	//
	private Camera m_StageCamera = null;

	// ゲームスコア
	//
	private int m_Score = 0;

	// ゲーム中に取得したコインの数
	//
	private int m_GetCoinCount = 0;

	// ステージカメラ時間
	//
	private float m_CameraTime = 0.0f;

	// ベストスコア
	//
	private GameObject m_UIBestScore = null;

	// 操作説明（スタート）
	//
	private GameObject m_UITouch = null;

	// カウントダウン3
	//
	private GameObject m_UICountDown3 = null;

	// カウントダウン2
	//
	private GameObject m_UICountDown2 = null;

	// カウントダウン1
	//
	private GameObject m_UICountDown1 = null;

	// カウントダウンGo
	//
	private GameObject m_UICountDownGo = null;

	// ベストスコア更新
	//
	private GameObject m_UIBestScoreUpdate = null;

	// 集中
	//
	private GameObject m_Concentration = null;

	// 無敵エフェクト
	//
	private GameObject m_MutekiEffect = null;

	// 集中ゲージ時間
	//
	private float m_ConcentrationTime = 0.0f;

	// ポイント再設定
	//
	private bool m_PointResetFlag = false;

	// ポイント再設定用カウント
	//
	private static int count;

	// マップ設置初期位置
	public int m_MapOffset = 0;

	// マップ設置位置
	public int m_MapSetIndex = 0;

	// 前作ったマップ
	public int m_PrevMapNo = -1;

	// 今作ってるマップ
	public int m_NowMapNo = 0;

	// 未作ったマップ
	public int m_NextMapNo = 0;

	// マップリスト
	//
	private List<MapBase> m_MapList = new List<MapBase>();

	// エフェクト１出現パーティクル
	//
	private List<ParticleEmitter> m_CoinParticleList = new List<ParticleEmitter>();

	// プレイヤー初期位置
	//
	public Vector3 PlayerPos = new Vector3(0, 60, 0);

	// ステージカメラ初期位置
	//
	public Vector3 StageCameraPos = new Vector3(0, 250, -10);

	// ステージカメラ可動域
	//
	public float StageCameraWidth = 160.0f;

	// プレイヤーカメラ可動域
	//
	public float PlayerCameraWidth = 420.0f;

	// プレイヤー背景１
	//
	public exSprite BackGround00_1 = null;

	// プレイヤー背景２
	//
	public exSprite BackGround00_2 = null;

	// プレイヤー背景3
	//
	public exSprite BackGround01_1 = null;

	// プレイヤー背景４
	//
	public exSprite BackGround01_2 = null;

	// 足場背景１
	//
	public exSprite BackGround02 = null;

	// 足場背景２
	//
	public exSprite BackGround03 = null;

	// マップ管理スクリプト
	//
	public MapController MapControl = null;

	// マッププレハブ
	//
	public MapBase MapPrefab = null;

	// エフェクト
	//
	public GameObject EffectCoinGet = null;

	// ゲームプレイ回数
	//
	public int GameCount = 0;

	// 集中ゲージ添字
	//
	public float ConcentrationPos = 0.0f;

	// ベストスコア更新
	//
	public bool BestScoreUpdate = false;

	//-------------------------------------

	// クラスリスト
	//
	[SerializeField] private ClassList m_ClassList = null;

	// ゲームスタートフラグ用変数
	//
	private bool m_GameStartFlag = false;

	// リトライスタートフラグ用変数
	//
	private bool m_RetryStartFlag = false;

	// リトライインフラグ用変数
	//
	private bool m_RetryInFlag = false;

	// リトライアウトフラグ用変数
	//
	private bool m_RetryOutFlag = false;

	// ポーズメニューを閉じるフラグ用変数
	//
	private bool m_ClosePauseFlag = false;

	// タイトルスタートフラグ用変数
	//
	private bool m_TitleStartFlag = false;

	// タイトルアウトフラグ用変数
	//
	private bool m_TitleOutFlag = false;

	//-------------------------------------
	// プロパティ

	public static GameController Instance = null;

	public Player GetPlayer { get { return m_Player; } }
	public PlayerCollider GetPlayerCollider { get { return m_PlayerCollider; } }

	public int Score { get { return m_Score; } set { m_Score = value; } }
	public int GetCoin { get { return m_GetCoinCount; } set { m_GetCoinCount = value; } }
	public ClassList ClassList { get { return m_ClassList; } }
	public bool GameStartFlag { get { return m_GameStartFlag; } set { m_GameStartFlag = value; } }
	public bool RetryStartFlag { get { return m_RetryStartFlag; } set { m_RetryStartFlag = value; } }
	public bool RetryInFlag { get { return m_RetryInFlag; } set { m_RetryInFlag = value; } }
	public bool RetryOutFlag { get { return m_RetryOutFlag; } set { m_RetryOutFlag = value; } }
	public bool ClosePauseFlag { get { return m_ClosePauseFlag; } set { m_ClosePauseFlag = value; } }
	public bool TitleStartFlag { get { return m_TitleStartFlag; } set { m_TitleStartFlag = value; } }
	public bool TitleOutFlag { get { return m_TitleOutFlag; } set { m_TitleOutFlag = value; } }

	// 状態遷移
	//
	public void ChangeState(STATE state)
	{
		m_StateManager.Change(state);
	}

	// 現在のステートNoを取得
	//
	public STATE GetCurrentStateNo()
	{
		return m_StateManager.CurrentStateNo;
	}

	//=================================================

	void OnApplicationPause(bool pause)
	{

	}

	void OnApplicationQuit()
	{
		// The play count and ranking flag are sent as page views when the app quits.
		Native.TrackPageView ("/G/" + GameCount);
		Native.TrackPageView ("/R/" + RankingFlag);
	}

	// 一時停止を設定します。
	//
	// 引数：	bool pause
	// 戻り値：	なし
	//
	public static void SetPause(bool pause)
	{
		Pause = pause;
		// This needs Instance, so it must not be called before Awake.
		Instance.SetPauseActive(pause);
	}

	// 一時停止を取得します。
	//
	// 引数：	なし
	// 戻り値：	ポーズ状態（true:中、false:解除中）
	//
	public static bool CheckPause()
	{
		return Pause;
	}

	// ポーズ状態を反映します。
	//
	// 引数：	bool pause
	// 戻り値：	なし
	//
	public void SetPauseActive(bool pause)
	{
		m_Player.SetPause(pause);
		if(pause)
		{
			// Speed 0 freezes the tutorial animation in place instead of stopping it, so it
			// carries on from the same frame when unpaused.
			m_UITouch.animation["ControlAnim"].speed = 0;
		}
		else
		{
			m_UITouch.animation["ControlAnim"].speed = 1;
		}
	}

	// ゲームを開始します。
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnCompleteGameStartFadeOut()
	{
		m_StateManager.Change(STATE.INIT);
	}

	// ゲームを開始します。
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnCompleteGameStartFadeIn()
	{
		m_GameStartFlag = true;
	}

	// リトライ開始要求処理
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestRetryFadeStart()
	{
		m_RetryStartFlag = true;
	}
	
	// リトライフェードアウト完了処理（リトライフェードイン　開始要求）
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnCompleteRetryFadeOut()
	{
		m_RetryOutFlag = true;
	}

	// リトライフェードイン完了処理（ゲーム開始要求）
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnCompleteRetryFadeIn()
	{
		m_RetryInFlag = true;
	}

	// タイトルフェード開始要求
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestTitleFadeStart()
	{
		m_TitleStartFlag = true;
	}

	// タイトルフェードアウト完了時
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnCompleteTitleFadeOut()
	{
		// クリアカメラの表示
		if(ClearCamera != null)
		{
			// The clear camera is enabled before the title-out flag is set, so whoever reads the
			// flag finds the camera already showing.
			ClearCamera.enabled = true;
		}
		m_TitleOutFlag = true;
	}

	// ポーズメニューを閉じる
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestClosePauseMenu()
	{
		m_ClosePauseFlag = true;
	}
	
	// 送信する距離を返します。
	//
	// 引数：	なし
	// 戻り値：	送信する距離
	//
	protected override int OnRequestEncordRankingSendData()
	{
		// The local high score is what gets sent to the ranking.
		return CustomSaveData.save_field.localHighScore;
	}

	// 表示用の文字列を変換して返します。
	//
	// 引数：	int data
	// 戻り値：	エンコードした文字列
	//
	protected override string OnRequestDecordRankingRecieveData(int data)
	{
		// Received ranking values are shown as the number followed by the distance unit text.
		return  data + App.UI.GetGameMessage(Message.Game_msg.DISTANCE);
	}

	// Twitterの文面を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateTwitterMessage()
	{
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
					App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) +
					App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) +
					App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	// Twitterの文面を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateResultTwitterMessage()
	{
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
		                   Score +
		                   App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
		                   GetClassList(Score) +
		                   App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
		                   App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) +
		                   App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) +
		                   App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}

	// LINEの内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
						App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// LINEの内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateResultLineMessage()
	{
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
						Score +
		                App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
		                GetClassList(Score) +
		                App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
						App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	// Google+の内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
							  App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// Google+の内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateResultGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
		                      Score +
		                      App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
		                      GetClassList(Score) +
		                      App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
		                      App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	// Facebookの内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
	}
	
	// Facebookの内容を作成
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateResultFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
		                       Score +
		                       App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
		                       GetClassList(Score) +
		                       App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG);
	}

	// ランキング画面のアプリ自身の情報取得
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	protected override void OnRequestCreateMyHighScore()
	{
		RankingHighScore = CustomSaveData.save_field.highScoreDistance +
		                   App.UI.GetGameMessage(Message.Game_msg.DISTANCE);
	}

	// フラグのクリア
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void RetryFlagClear()
	{
		RetryStartFlag = false;
		RetryOutFlag = false;
		RetryInFlag = false;
	}

	// フラグのクリア
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void TitleFlagClear()
	{
		TitleStartFlag = false;
		TitleOutFlag = false;
	}

	void Awake()
	{
		// Instance must be set here, before any state or static call uses it. SetPause goes
		// through Instance.
		Instance = this;
		BaseInstance = this;

		// セーブデータのロード
		CustomSaveData.Load();

		// ステートの登録
		m_StateManager.AddState(STATE.WAIT, typeof(Game_State_Wait), this);
		m_StateManager.AddState(STATE.INIT, typeof(Game_State_Init), this);
		m_StateManager.AddState(STATE.READY, typeof(Game_State_Ready), this);
		m_StateManager.AddState(STATE.START, typeof(Game_State_Start), this);
		m_StateManager.AddState(STATE.PLAYING, typeof(Game_State_Playing), this);
		m_StateManager.AddState(STATE.PAUSE, typeof(Game_State_Pause), this);
		m_StateManager.AddState(STATE.DEAD, typeof(Game_State_Dead), this);
		m_StateManager.AddState(STATE.RESULT, typeof(Game_State_Result), this);

		// リスト内の最初のステートへ遷移
		m_StateManager.Change(STATE.WAIT);

		// ゲームUIカメラ
		GameUICamera = GameObject.Find("Game/GameUI").GetComponent<Camera>();

		// クリアカメラ
		ClearCamera = GameObject.Find("Game/ClearCamera").GetComponent<Camera>();

		// ステージルート
		m_StageRoot = GameObject.Find("Game/Stage");

		// セットルート
		m_SetRoot = GameObject.Find("Game/Set");

		// ゲームUIのルート
		m_GameUIRoot = GameObject.Find("Game/GameUI");


		// プレイヤーのスクリプト参照用
		m_Player = GameObject.Find("Game/Set/Player").GetComponent<Player>();

		// プレイヤーコリジョンのスクリプト参照用
		m_PlayerCollider = GameObject.Find("Game/Set/PlayerCollider").GetComponent<PlayerCollider>();

		// 馬オブジェクト参照用
		m_Horse = GameObject.Find("Game/Set/Horse");

		// ステージカメラのスクリプト参照用
		m_StageCamera = GameObject.Find("Game/StageCamera").GetComponent<Camera>();

		// コインフォント参照用
		m_CoinFont = GameObject.Find("Game/GameUI/Coin/Count").GetComponent<exSpriteFont>();

		// 距離フォント参照用
		m_DistanceFont = GameObject.Find("Game/GameUI/Distance/Frame/Count").GetComponent<exSpriteFont>();

		// ベストスコアフォント参照用
		m_UIBestScore = GameObject.Find("Game/GameUI/BestScore");

		// ベストスコア参照用
		m_UIBestScoreUpdate = GameObject.Find("Game/GameUI/BestScoreUpdate");

		// チュートリアルスタート参照用
		m_UITouch = GameObject.Find("Game/GameUI/Touch");

		// カウントダウン用
		m_UICountDown3 = GameObject.Find("Game/GameUI/Three");
		m_UICountDown2 = GameObject.Find("Game/GameUI/Two");
		m_UICountDown1 = GameObject.Find("Game/GameUI/One");
		m_UICountDownGo = GameObject.Find("Game/GameUI/Go");

		// 集中参照用
		m_Concentration = GameObject.Find("Game/Set/Concentration");

		// 無敵エフェクト参照用
		m_MutekiEffect = m_SetRoot.transform.FindChild("Player/MutekiEffect").gameObject;

		// マップチップ用背景
		BackGround00_1 = GameObject.Find("Game/Maptip/Bg00_1").GetComponent<exSprite>();
		BackGround00_2 = GameObject.Find("Game/Maptip/Bg00_2").GetComponent<exSprite>();
		BackGround01_1 = GameObject.Find("Game/Maptip/Bg01_1").GetComponent<exSprite>();
		BackGround01_2 = GameObject.Find("Game/Maptip/Bg01_2").GetComponent<exSprite>();
		BackGround02 = GameObject.Find("Game/Maptip/Bg02").GetComponent<exSprite>();
		BackGround03 = GameObject.Find("Game/Maptip/Bg03").GetComponent<exSprite>();

		// プレイヤー初期化
		InitPlayer();

		// ベストスコアの非表示
		BestScoreActive(false);

		// ベストスコア更新の非表示
		BestScoreUpdateActive(false);

		// 操作説明のスタート非表示
		TutTouchActive(false);

		// カウントダウンの非表示
		CountDownActive(m_UICountDown3, false);
		CountDownActive(m_UICountDown2, false);
		CountDownActive(m_UICountDown1, false);
		CountDownActive(m_UICountDownGo, false);

		// ゲーム本編の非表示
		SetGameActive(false);

		// カメラ調整
		if(m_StageCamera != null)
		{
			// For screens of about 0.7 width to height or wider, the orthographic size is raised
			// to 380 so more of the stage fits. Narrower screens keep the scene's value.
			if((float)Screen.width / (float)Screen.height >= 0.7f)
			{
				m_StageCamera.orthographicSize = 380.0f;
			}
		}
	}

	void Start()
	{
		// マップリストの作成
		for(int i = 0; i < MapControl.MapList.Param.Length; i++)
		{
			MapBase mb = null;
			GameObject obj = Common.AddChild(m_StageRoot, MapPrefab.gameObject);
			if(obj != null)
			{
				mb = obj.GetComponent<MapBase>();
				if(mb != null)
				{
					mb.loadMap(MapControl, i, MapControl.MapData[i]);
					m_MapList.Add(mb);
				}
			}
		}

		// エフェクト１のパーティクルリストの作成
		for(int i = 0; i < 20; i++)
		{
			GameObject obj = Common.AddChild(gameObject, EffectCoinGet);
			if(obj != null)
			{
				m_CoinParticleList.Add(obj.GetComponent<ParticleEmitter>());
			}
		}

		// 同時に作るマップチップカウントの配列作成
		int maxCount = 0;
		int sum = 0;
		// For each of the 60 tile numbers this finds the largest number of tiles of that number
		// that any two maps need together, since at most two maps are placed at once. The pool is
		// sized to that number. There must be at least two maps.
		for(int i = 0; i < 60; i++)
		{
			// This seeds the maximum with the pair of map 0 and map 1, and the loop then checks
			// every other unordered pair.
			maxCount = m_MapList[0].GetMaptipCount(i) + m_MapList[1].GetMaptipCount(i);
			for(int j = 0; j < m_MapList.Count-1; j++)
			{
				for(int k = j+1; k < m_MapList.Count; k++)
				{
					sum = m_MapList[j].GetMaptipCount(i) + m_MapList[k].GetMaptipCount(i);
					if(maxCount < sum)
					{
						maxCount = sum;
					}
				}
			}
			MapBase.maptipcount[i] = maxCount;
		}

		// マップチップキャッシュの作成
		MapControl.CreateMaptipPool(MapBase.maptipcount);

		// 情報のキャッシュ
		SetChacheVisible(true);
	}

	// プレイヤー初期化
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	private void InitPlayer()
	{
		if(m_Player != null)
		{
			m_Player.Init(this, m_Horse);
			m_Player.Clear(PlayerPos);
		}

		if(m_PlayerCollider != null)
		{
			m_PlayerCollider.Init(this, m_Player);
		}
	}

	// ゲーム本編の表示
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void SetGameActive(bool act)
	{
		// Roots are toggled only when their state would change, which avoids extra enable and
		// disable events.
		if(m_SetRoot.activeSelf != act)
		{
			m_SetRoot.SetActive(act);
		}
		if(m_StageRoot.activeSelf != act)
		{
			m_StageRoot.SetActive(act);
		}
		if(m_GameUIRoot.activeSelf != act)
		{
			m_GameUIRoot.SetActive(act);
		}
		// The player is always passed act, even when the roots already match.
		m_Player.SetActive(act);
	}

	// ゲーム情報のクリア
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void GameClear()
	{
		// メニューへ戻るフラグをfalseにする
		GoMenuFlag = false;

		// 集中
		ConcentrationPos = 0.0f;

		// ベストスコア更新
		BestScoreUpdate = false;

		// ポイントリセット
		m_PointResetFlag = false;

		// スコアをクリア
		m_Score = 0;

		// ゲットコインをクリア
		m_GetCoinCount = 0;

		// 集中ゲージ
		m_ConcentrationTime = 0.0f;

		// カメラ時間
		m_CameraTime = 0.0f;

		// プレイヤーオブジェクトをクリア
		m_Player.Clear(PlayerPos);

		// 選択マップのクリア
		ClearMapSelect();

		// ステージカメラの更新
		UpdateStageCamera();

		// 状態遷移
		ChangeState(STATE.WAIT);
	}

	// ゲーム情報の開始
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void GameStart()
	{
		// メニューへ戻るフラグをfalseにする
		GoMenuFlag = false;

		// スコアをクリア
		m_Score = 0;

		// ゲットコインをクリア
		m_GetCoinCount = 0;
		
		// 集中ゲージ
		m_ConcentrationTime = 0.0f;

		// カメラ時間
		m_CameraTime = 0.0f;

		// モデルを未使用状態
		if(GateObject != null)
		{
			Transform hingedoor = null;
			hingedoor = GateObject.transform.FindChild("gate01");
			// The gate animations are stopped before the doors are hidden, so they start closed
			// when reused.
			hingedoor.gameObject.animation.Stop("LeftOpenAnim");
			hingedoor.gameObject.SetActive(false);
			hingedoor = GateObject.transform.FindChild("gate02");
			hingedoor.gameObject.animation.Stop("RightOpenAnim");
			hingedoor.gameObject.SetActive(false);
		}

		// モデルを未使用状態
		if(m_Concentration != null)
		{
			m_Concentration.SetActive(false);
		}

		// 操作説明のスタート非表示
		TutTouchActive(false);

		// プレイヤーオブジェクトをクリア
		m_Player.Clear(PlayerPos);

		// 選択マップのクリア
		ClearMapSelect();

		// マップ選択の初期化
		InitMapSelect();

		// ステージカメラの更新
		UpdateStageCamera();
	}

	// 更新処理
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	void Update()
	{
	}

	// カメラ表示を更新する
	//
	// 引数：	bool flag
	// 戻り値：	なし
	//
	public void UpdateStageCamera(bool flag = false)
	{
		if(!CheckPause() && flag)
		{
			// The camera time only advances while unpaused, and only when the caller asks for it.
			// It stops at 2 seconds.
			m_CameraTime += Time.deltaTime;
			if(m_CameraTime >= 2.0f)
			{
				m_CameraTime = 2.0f;
			}
		}

		Vector3 temp = StageCameraPos + m_Player.transform.position;
		// The camera drops up to 200 units over those 2 seconds. For example, at 1 second it is
		// 100 units lower.
		temp.y -= 200 * (m_CameraTime / 2.0f);
		
		// The camera's x position is held within plus or minus StageCameraWidth, which is 160 by
		// default, so it does not pan past the stage edges.
		if(temp.x > StageCameraWidth)
		{
			temp.x = StageCameraWidth;
		}
		
		if(temp.x <= -StageCameraWidth)
		{
			temp.x = -StageCameraWidth;
		}
		
		m_StageCamera.transform.position = temp;
	}

	// ゲームBGMを再生
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void PlayGameBGM()
	{
		App.Sound.PlayBGM("GAME", 1.0f, SoundManager.SOUND_KIND.BGM_00);
	}
	
	// ゲームBGMを停止
	//
	// 引数：	float time
	// 戻り値：	なし
	//
	public void StopGameBGM(float time = 0.0f)
	{
		App.Sound.StopBGM("GAME", time, SoundManager.SOUND_KIND.BGM_00);
	}

	// クラス状況のテキスト取得
	//
	// 引数：	int distance
	// 戻り値：	クラスのテキスト
	//
	public string GetClassList(int distance)
	{
		for(int i = 0; i < m_ClassList.Param.Length; i++)
		{
			// The first entry whose Distance is at or above the given distance wins, so Param must
			// be sorted by ascending Distance.
			if(this.ClassList.Param[i].Distance >= distance)
			{
				// The class name must end in a number after "CLASS_": that number plus 11 picks
				// the message. For example "CLASS_3" gives message 14. A name without a number
				// makes int.Parse throw.
				return App.UI.GetGameMessage((Message.Game_msg)(11 + int.Parse(this.ClassList.Param[i].ClassName.Replace("CLASS_", string.Empty))));
			}
		}
		// Past every threshold, the last entry's index is used, not its parsed class number. The
		// two agree only when the entries are numbered 0 upward in order.
		return App.UI.GetGameMessage((Message.Game_msg)(11 + (m_ClassList.Param.Length-1)));
	}

	// プレイヤーとマップの距離取得
	//
	// 引数：	なし
	// 戻り値：	float distance
	//
	public float GetMapDistance()
	{
		// This value is positive once the player is above the first position of the next map.
		float distance = m_Player.transform.position.y - m_MapList[m_NextMapNo].GetFirstPosition().y;
		return distance;
	}

	// マップ配置のクリア
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void ClearMapSelect()
	{
		for(int i = 0; i < m_MapList.Count; i++)
		{
			// Mode -1 unplaces the map, and 0 is passed as its index.
			m_MapList[i].SetReset(false, -1, 0);
		}
	}

	// マップセレクトの初期設定
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void InitMapSelect()
	{
		m_MapOffset = 0;
		m_MapSetIndex = 0;

		m_PrevMapNo = -1;
		m_NowMapNo = 0;
		// The first map is always map 0, with the next one chosen from offset 0. Both are placed
		// with mode 2, used only for the start of a run.
		m_NextMapNo = MapControl.GetNextMap(m_MapOffset, m_NowMapNo);
		m_MapList[m_NowMapNo].SetReset(true, 2, m_MapSetIndex);
		m_MapList[m_NextMapNo].SetReset(true, 2, m_MapSetIndex+1);
	}
	
	// マップ位置を再設定
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void UpdateResetPoint()
	{
		if(m_PointResetFlag)
		{
			// The next map is placed again only on the second call after the flag is set. count is
			// static, so every GameController instance shares it.
			count++;
			if(count >= 2)
			{
				count = 0;
				m_MapList[m_NextMapNo].SetReset(true, 0, m_MapSetIndex+1);
				m_PointResetFlag = false;
			}
		}
	}
	
	// マップ選択
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void NextMapSelect()
	{
		bool reset = false;
		Vector3 cal = Vector3.zero;

		m_MapOffset++;
		m_MapSetIndex++;

		// After MAP_TABLE_MAX sections the offset wraps to 9, not 0, so sections 0 to 8 are placed
		// only once per run. The offset picks the weight column in MapList.
		if(m_MapOffset >= MapList.MAP_TABLE_MAX)
		{
			m_MapOffset = 9;
		}

		// Every 400 sections the set index returns to 0 and the player is moved back by the same
		// amount, so positions do not grow without bound. For the jump to go unseen, cal must be
		// the offset from the next map's first position taken before the maps are swapped.
		if(m_MapSetIndex >= 400)
		{
			// 値のリセット
			m_MapSetIndex = 0;
			cal = m_Player.transform.position - m_MapList[m_NextMapNo].GetFirstPosition();
			reset = true;
		}

		// マップの交換
		m_PrevMapNo = m_NowMapNo;
		m_NowMapNo = m_NextMapNo;
		m_NextMapNo = MapControl.GetNextMap(m_MapOffset, m_NowMapNo);
		// The previous map is released before the next one is placed, since GetNextMap may pick
		// the map that was just left.
		m_MapList[m_PrevMapNo].SetReset(false, -1, m_MapSetIndex-1);
		if(reset)
		{
			// Only on the wrap is the current map placed again, at index 0. This keeps the current
			// and next maps next to each other once the index has gone back.
			m_MapList[m_NowMapNo].SetReset(true, 1, m_MapSetIndex);
		}
		m_MapList[m_NextMapNo].SetReset(true, 0, m_MapSetIndex+1);

		if(reset)
		{
			// This keeps the player at the same spot relative to the map they stand on. The camera
			// is then moved at once so it does not lag a frame behind the jump.
			m_Player.transform.position = cal + m_MapList[m_NowMapNo].GetFirstPosition();
			UpdateStageCamera();
		}
	}

	// コイン取得時の処理
	//
	// 引数：	Transform trans, Vector3 pos
	// 戻り値：	なし
	//
	public void ApplyCoin(Transform trans, Vector3 pos)
	{
		ParticleEmitter emit= null;
		m_GetCoinCount++;
		// The coin count is capped at 9999, four digits.
		if(m_GetCoinCount > 9999)
		{
			m_GetCoinCount = 9999;
		}

		for(int i = 0; i < m_CoinParticleList.Count; i++)
		{
			ParticleEmitter temp = m_CoinParticleList[i];
			// An emitter is counted as free once it has no live particles.
			if(temp != null && temp.particleCount <= 0)
			{
				emit = temp;
				break;
			}
		}

		// 空いているエフェクトが無い
		if(emit == null)
		{
			return;
		}

		// エフェクトの座標を合わせる
		emit.transform.position = trans.position;
		
		// エフェクトの表示
		pos.z = -110;
		emit.transform.position = pos;
		emit.ClearParticles();
		emit.Emit();
	}

	// リザルト時の加算処理
	//
	// 引数：	なし
	// 戻り値：	なし
	//
	public void UpdateResult()
	{
		if(m_CoinFont != null)
		{
			m_CoinFont.text = string.Empty + m_GetCoinCount;
		}

		if(m_DistanceFont != null)
		{
			m_DistanceFont.text = string.Empty + (int)m_Player.GetDistance();
		}
	}

	// ベストスコアの表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void BestScoreActive(bool act)
	{
		m_UIBestScore.SetActive(act);
		if(act)
		{
			// The score text shows the saved highScoreDistance, not the current run.
			Transform obj = m_UIBestScore.transform.FindChild("Frame/Count");
			exSpriteFont sf = obj.GetComponent<exSpriteFont>();
			if(sf != null)
			{
				sf.text = string.Empty + CustomSaveData.save_field.highScoreDistance;
			}
			m_UIBestScore.animation.Play();
		}
	}

	// ベストスコアのアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool BestScoreIsCompe()
	{
		if(m_UIBestScore.animation.isPlaying)
		{
			return false;
		}
		else
		{
			return true;
		}
	}


	// ベストスコア更新の表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void BestScoreUpdateActive(bool act)
	{
		m_UIBestScoreUpdate.SetActive(act);
		if(act)
		{
			m_UIBestScoreUpdate.animation.Play();
		}
	}

	// カウントダウン3の表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void CountDown3Active(bool act)
	{
		CountDownActive(m_UICountDown3, act);
	}

	// カウントダウン2の表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void CountDown2Active(bool act)
	{
		CountDownActive(m_UICountDown2, act);
	}

	// カウントダウン1の表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void CountDown1Active(bool act)
	{
		CountDownActive(m_UICountDown1, act);
	}

	// カウントダウンGoの表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void CountDownGoActive(bool act)
	{
		CountDownActive(m_UICountDownGo, act);
	}

	// カウントダウンの表示を変更
	//
	// 引数：	GameObject obj, bool act
	// 戻り値：	なし
	//
	public void CountDownActive(GameObject obj, bool act)
	{
		obj.SetActive(act);
		if(act)
		{
			// Each countdown object plays its animation on its child "Sprite", not on itself.
			// CountDownIsCompe checks that same child.
			Transform aniobj = obj.transform.FindChild("Sprite");
			Animation ani = aniobj.animation;
			ani.Play();
		}
	}
	
	// カウントダウン3のアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool CountDown3IsCompe()
	{
		return CountDownIsCompe(m_UICountDown3);
	}

	// カウントダウン2のアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool CountDown2IsCompe()
	{
		return CountDownIsCompe(m_UICountDown2);
	}

	// カウントダウン1のアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool CountDown1IsCompe()
	{
		return CountDownIsCompe(m_UICountDown1);
	}

	// カウントダウンGoのアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool CountDownGoIsCompe()
	{
		return CountDownIsCompe(m_UICountDownGo);
	}

	// カウントダウンのアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	GameObject obj
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool CountDownIsCompe(GameObject obj)
	{
		Transform aniobj = obj.transform.FindChild("Sprite");
		Animation ani = aniobj.animation;
		if(ani.isPlaying)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	// 操作説明（スタート）の表示を変更
	//
	// 引数：	bool act
	// 戻り値：	なし
	//
	public void TutTouchActive(bool act)
	{
		m_UITouch.SetActive(act);
		if(act)
		{
			m_UITouch.animation.Play();
		}
	}

	// 操作説明（スタート）のアニメーション中なら移動し終わるまで処理を止める
	//
	// 引数：	なし
	// 戻り値：	アニメーション終了（true:終了、false:再生中）
	//
	public bool TutTouchIsCompe()
	{
		if(m_UITouch.animation.isPlaying)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	// 集中のモデルを取得
	//
	// 引数：	なし
	// 戻り値：	GameObject 集中のモデル
	//
	public GameObject GetConcentration()
	{
		return m_Concentration;
	}

	// 集中ゲージを取得
	//
	// 引数：	なし
	// 戻り値：	float time
	//
	public float GetConcentrationTime()
	{
		return m_ConcentrationTime;
	}

	// 集中ゲージを設定
	//
	// 引数：	float time
	// 戻り値：	なし
	//
	public void SetConcentrationTime(float time)
	{
		m_ConcentrationTime = time;
	}

	// 集中ゲージを加算
	//
	// 引数：	float time
	// 戻り値：	なし
	//
	public void AddConcentrationTime(float time)
	{
		m_ConcentrationTime += time;
		// The concentration value never goes below zero. There is no upper cap here.
		if(m_ConcentrationTime <= 0.0f)
		{
			m_ConcentrationTime = 0.0f;
		}
	}
	
	// ステージルートを取得
	//
	// 引数：	なし
	// 戻り値：	GameObject ステージルート
	//
	public GameObject GetStageRoot()
	{
		return m_StageRoot;
	}
	
	// マップチップの座標情報データのアクティブを変更
	//
	// 引数：	boolean
	// 戻り値：	なし
	//
	public void SetArrangeDataVisible(bool visible)
	{
		for(int i = 0; i < m_MapList.Count; i++)
		{
			m_MapList[i].AllArangeVisible(visible);
		}
	}
	
	// 使わないオブジェクトを非表示状態にする
	// 情報のキャッシュ用
	//
	// 引数：	bool
	// 戻り値：	なし
	//
	public void SetChacheVisible(bool act)
	{
		BackGround00_1.gameObject.SetActive(act);
		BackGround00_2.gameObject.SetActive(act);
		BackGround01_1.gameObject.SetActive(act);
		BackGround01_2.gameObject.SetActive(act);
		BackGround02.gameObject.SetActive(act);
		BackGround03.gameObject.SetActive(act);

		m_UIBestScore.SetActive(act);
		// The animation component is turned off while cached and on again when the object is
		// hidden.
		m_UIBestScore.animation.enabled = !act;
		m_UIBestScoreUpdate.SetActive(act);
		m_UITouch.SetActive(act);
		m_UICountDown1.SetActive(act);
		m_UICountDown2.SetActive(act);
		m_UICountDown3.SetActive(act);
		m_UICountDownGo.SetActive(act);

		if(m_GameUIRoot.activeSelf != act)
		{
			m_GameUIRoot.SetActive(act);
		}
		if(m_SetRoot.activeSelf != act)
		{
			m_SetRoot.SetActive(act);
		}
		if(m_MutekiEffect.activeSelf != act)
		{
			m_MutekiEffect.SetActive(act);
		}
		if(m_Horse.activeSelf != act)
		{
			m_Horse.SetActive(act);
		}
	}
	
	// ステージカメラを非表示状態にする
	// 情報のキャッシュ用
	//
	// 引数：	bool
	// 戻り値：	なし
	//
	public void ActiveStageCamera(bool act)
	{
		if(m_StageCamera != null)
		{
			m_StageCamera.gameObject.SetActive(act);
		}
		if(GameUICamera != null)
		{
			GameUICamera.gameObject.SetActive(act);
		}
	}
}
