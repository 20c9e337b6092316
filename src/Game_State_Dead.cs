using UnityEngine;

/// <summary>
/// ゲームコントローラ	State.死亡.
/// </summary>
public class Game_State_Dead : State<GameController>
{
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public Game_State_Dead()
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
		// While the game is paused this state does nothing, so the move to results waits until the
		// pause is lifted.
		if (GameController.CheckPause() == true)
		{
			return;
		}

		Owner.ChangeState(GameController.STATE.RESULT);
	}
}
