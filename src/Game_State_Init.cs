using UnityEngine;

/// <summary>
/// ゲームコントローラ	State.初期化.
/// </summary>
public class Game_State_Init : State<GameController>
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public Game_State_Init()
	{
	}

	/// <summary>
	/// ステート進入.
	/// </summary>
	public override void OnEnter()
	{
	}

	/// <summary>
	/// ステート離脱.
	/// </summary>
	public override void OnExit()
	{
	}

	/// <summary>
	/// ステート更新.
	/// </summary>
	private void Update()
	{
		// Startup is held back while paused and runs in full on the first unpaused frame.
		if (GameController.CheckPause() == true)
		{
			return;
		}

		// The gate object may be absent, so it is shown only when set.
		if (GameController.GateObject != null)
		{
			GameController.GateObject.SetActive(true);
		}

		// ゲーム開始.
		Owner.GameStart();
		Owner.SetGameActive(true);
		Owner.UpdateStageCamera(false);
		Owner.UpdateResult();
		// Activation, camera and result setup all run before the switch to READY, so that state
		// starts with them in place.
		Owner.ChangeState(GameController.STATE.READY);
	}
}
