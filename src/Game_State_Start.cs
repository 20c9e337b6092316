/*
 * Hands control from the countdown to play within a single frame. OnEnter jumps straight to
 * END_00, and the first Update plays the start sound, switches the player to PLAYING, starts the
 * game music and moves GameController to PLAYING.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ゲーム状態[スタートシーケンス]
/// </summary>
//-----------------------------------------------------
public class Game_State_Start : State< GameController >
{
	public enum STATE
	{
		READY_00 = 0,
		READY_01,
		GO_00,
		END_00,

		NUM,
	}

	STATE	m_State;							// 状態

	
	//-----------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	//-----------------------------------------------------
	public override void OnEnter()
	{
		// Update handles only END_00, so entering here means the transition happens on the first
		// frame.
		m_State = STATE.END_00;
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 終了
	/// </summary>
	//-----------------------------------------------------
	public override void OnExit()
	{
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 更新
	/// </summary>
	//-----------------------------------------------------
	void Update()
	{
		switch( m_State )
		{
		case STATE.END_00:
			ExecEnd();
			break;
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// 実行上昇開始
	/// </summary>
	//-----------------------------------------------------
	private void ExecEnd()
	{
		App.Sound.PlaySE( "ADD_FORCE" );

		Owner.GetPlayer.ChangeState( Player.STATE.PLAYING );
		Owner.PlayGameBGM();
		Owner.ChangeState( GameController.STATE.PLAYING );
	}
}
