/*
 * Drives the pre-game countdown. Once GameController.GameStartFlag is set, it shows 3, 2, 1 and GO
 * in turn, then opens the gate and hands over to the START state. Each step waits for the current
 * display to report completion, then lets m_Timing seconds pass before swapping to the next
 * display. m_Time is reset at each swap, so every step is timed on its own. The sequence freezes
 * on paused frames, and OnExit hides every countdown display and the best-score display, whatever
 * step was reached.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ゲーム状態[スタートシーケンス]
/// </summary>
//-----------------------------------------------------
public class Game_State_Ready : State< GameController >
{
	public enum STATE
	{
		COUNT_DOWN_START = 0,
		COUNT_DOWN_3,
		COUNT_DOWN_2,
		COUNT_DOWN_1,
		COUNT_DOWN_GO,
		OPEN_START,
		OPEN_END,

		NUM,
	}

	STATE	m_State;							// 状態
	float	m_Time;								// カウンター
	/// <summary>
	/// Seconds each display stays after it reports completion; at 60 frames per second this is
	/// about 51 frames.
	/// </summary>
	float	m_Timing = 0.85f;
	
	//-----------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	//-----------------------------------------------------
	public override void OnEnter()
	{
		m_State = STATE.COUNT_DOWN_START;
		m_Time = 0.0f;
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 終了
	/// </summary>
	//-----------------------------------------------------
	public override void OnExit()
	{
		Owner.CountDown3Active( false );
		Owner.CountDown2Active( false );
		Owner.CountDown1Active( false );
		Owner.CountDownGoActive( false );

		Owner.BestScoreActive( false );
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 更新
	/// </summary>
	//-----------------------------------------------------
	void Update()
	{
		if( GameController.CheckPause() )
		{
			return;
		}

		// Exactly one step runs per frame, so each transition takes effect on the following frame.
		switch( m_State )
		{
		case STATE.COUNT_DOWN_START:
			ExecCountDownStart();
			break;
		case STATE.COUNT_DOWN_3:
			ExecCountDown3();
			break;
		case STATE.COUNT_DOWN_2:
			ExecCountDown2();
			break;
		case STATE.COUNT_DOWN_1:
			ExecCountDown1();
			break;
		case STATE.COUNT_DOWN_GO:
			ExecCountDownGO();
			break;
		case STATE.OPEN_START:
			ExecOpenStart();
			break;
		case STATE.OPEN_END:
			ExecOpenEnd();
			break;
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// カウントダウン開始実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecCountDownStart()
	{
		// Waits here, frame after frame, until the game start flag is raised.
		if( Owner.GameStartFlag == false )
		{
			return;
		}

		// The best-score display is shown only when a saved best distance exists.
		if( 0 < CustomSaveData.save_field.highScoreDistance )
		{
			Owner.BestScoreActive( true );
		}

		App.Sound.PlaySE( "GAME_START" );

		Owner.CountDown3Active( true );
		m_State = STATE.COUNT_DOWN_3;
	}


	//-----------------------------------------------------
	/// <summary>
	/// カウントダウン実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecCountDown3()
	{
		// Time accumulates only after the 3 display reports completion, so a slow display
		// lengthens the countdown.
		if( Owner.CountDown3IsCompe() )
		{
			m_Time += Time.deltaTime;
			if( m_Time >= m_Timing )
			{
				m_Time = 0.0f;

				Owner.CountDown2Active( true );
				Owner.CountDown3Active( false );
				m_State = STATE.COUNT_DOWN_2;
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// カウントダウン実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecCountDown2()
	{
		if( Owner.CountDown2IsCompe() )
		{
			m_Time += Time.deltaTime;
			if( m_Time >= m_Timing )
			{
				m_Time = 0.0f;

				Owner.CountDown1Active( true );
				Owner.CountDown2Active( false );
				m_State = STATE.COUNT_DOWN_1;
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// カウントダウン実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecCountDown1()
	{
		if( Owner.CountDown1IsCompe() )
		{
			m_Time += Time.deltaTime;
			if( m_Time >= m_Timing )
			{
				m_Time = 0.0f;

				Owner.CountDownGoActive( true );
				Owner.CountDown1Active( false );
				m_State = STATE.COUNT_DOWN_GO;
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// カウントダウン実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecCountDownGO()
	{
		if( Owner.CountDownGoIsCompe() )
		{
			m_Time += Time.deltaTime;
			if( m_Time >= m_Timing )
			{
				m_Time = 0.0f;

				Transform parent = null;
				// GateObject is the arrangement that MapBase registers for arrange number 21. Both
				// gate halves are activated and play their open animations together.
				parent = GameController.GateObject.transform.FindChild( "gate01" );
				parent.gameObject.SetActive( true );
				parent.gameObject.animation.Play( "LeftOpenAnim" );

				parent = GameController.GateObject.transform.FindChild( "gate02" );
				parent.gameObject.SetActive( true );
				parent.gameObject.animation.Play( "RightOpenAnim" );

				Owner.CountDownGoActive( false );
				m_State = STATE.OPEN_START;
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// 開始実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecOpenStart()
	{
		// Runs on the frame after the gate starts opening; the state switch happens at once,
		// without waiting for the animations.
		Owner.TutTouchActive( true );
		Owner.ChangeState( GameController.STATE.START );
	}


	//-----------------------------------------------------
	/// <summary>
	/// 終了実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecOpenEnd()
	{
	}
}
