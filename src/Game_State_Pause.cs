/*
 * Runs the pause menu as a GameController state: entering opens the menu, sets the global pause
 * and stops the music, then each update dispatches on an internal sub-state. While waiting, it
 * polls the owner's flags and leaves for the title (WAIT), a restart from INIT, or a return to
 * PLAYING, unpausing in each case.
 */
using UnityEngine;

/// <summary>
/// ゲームコントローラ	State.ポーズ.
/// </summary>
public class Game_State_Pause : State<GameController>
{
	public enum STATE
	{
		WAIT = 0,
		TITLE,
		RETRY_00,
		RETRY_01,
		BACK,
		NUM,
	}
	/// <summary>
	/// Sub-state set by ExecWait; reset to WAIT on every entry so an earlier choice never carries
	/// over.
	/// </summary>
	private STATE m_State;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public Game_State_Pause()
	{
	}

	/// <summary>
	/// ステート進入.
	/// </summary>
	public override void OnEnter()
	{
		App.UI.PauseMenu.Open();
		GameController.SetPause(true);

		Owner.StopGameBGM(0f);

		m_State = STATE.WAIT;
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
		switch (m_State)
		{
		case STATE.WAIT:		ExecWait();		break;
		case STATE.TITLE:		ExecTitle();	break;
		case STATE.RETRY_00:	ExecRetry00();	break;
		case STATE.RETRY_01:	ExecRetry01();	break;
		case STATE.BACK:		ExecBack();		break;
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void ExecWait()
	{
		// Checked in this order, so title wins over retry, and retry over closing, if several
		// flags are set together.
		if (Owner.TitleOutFlag == true)
		{
			m_State = STATE.TITLE;
			return;
		}
		if (Owner.RetryOutFlag == true)
		{
			m_State = STATE.RETRY_00;
			return;
		}
		if (Owner.ClosePauseFlag == true)
		{
			m_State = STATE.BACK;
			return;
		}
	}

	/// <summary>
	/// 戻る.
	/// </summary>
	private void ExecTitle()
	{
		Owner.TitleOutFlag = false;
		GameController.SetPause(false);
		 
		Native.enableAds(true);

		Owner.TitleFlagClear();
		Owner.RetryFlagClear();
		Owner.SetGameActive(false);
		Owner.GameClear();

		Owner.StopGameBGM(0f);

		Owner.ChangeState(GameController.STATE.WAIT);
	}

	/// <summary>
	/// リトライ1.
	/// </summary>
	private void ExecRetry01()
	{
		if (Owner.RetryInFlag == false)
		{
			return;
		}

		m_State = STATE.RETRY_01;
	}

	/// <summary>
	/// リトライ0.
	/// </summary>
	private void ExecRetry00()
	{
		Owner.RetryFlagClear();
		GameController.SetPause(false);

		Owner.GameClear();

		Owner.StopGameBGM(0f);

		Owner.ChangeState(GameController.STATE.INIT);
	}

	/// <summary>
	/// ゲームを再開する.
	/// </summary>
	private void ExecBack()
	{
		// Cleared here so that the next pause entry's ExecWait does not immediately resume again.
		Owner.ClosePauseFlag = false;
		GameController.SetPause(false);

		Owner.PlayGameBGM();

		// ゲーム再開
		Owner.ChangeState(GameController.STATE.PLAYING);
	}
}
