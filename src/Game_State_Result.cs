/*
 * Ends a run. OnEnter records the distance into the saved scores, tracks it, builds the result UI
 * and saves. Update then plays the title music once and waits for a title or retry request. It
 * then resets the game and returns GameController to WAIT for title or INIT for retry. On either
 * path, if the ranking send succeeded, the saved local high score is zeroed.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ゲーム状態[リザルト]
/// </summary>
//-----------------------------------------------------
public class Game_State_Result : State< GameController >
{
	public enum STATE
	{
		WAIT = 0,
		NOW,
		END,
		TITLE,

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
		bool check = false;
		// The counter stops growing once it passes 10, ending at 11.
		if (CustomSaveData.save_field.resultCount <= 10)
		{
			CustomSaveData.save_field.resultCount++;
		}

		// From the second result on, the Native call runs once; the saved flag blocks it
		// afterwards.
		if (CustomSaveData.save_field.resultCount >= 2 &&
			CustomSaveData.save_field.reviewFlag == false)
		{
			Native.goReview();
			CustomSaveData.save_field.reviewFlag = true;
		}

		// Distance is truncated, so 1234.9 becomes 1234.
		int distance = (int)Owner.GetPlayer.GetDistance();
		// The coin score is fixed at 100 here, so highScoreCoin rises to at most 100 from this
		// path.
		int coin = 100;
		if (CustomSaveData.save_field.highScoreDistance < distance)
		{
			CustomSaveData.save_field.highScoreDistance = distance;
			// check marks a new best distance and is passed to the result UI.
			check = true;
		}
		if (CustomSaveData.save_field.highScoreCoin < coin)
		{
			CustomSaveData.save_field.highScoreCoin = coin;
		}
		if (CustomSaveData.save_field.localHighScore < distance)
		{
			CustomSaveData.save_field.localHighScore = distance;
		}

		Owner.GameCount++;
		// Example: distance 1234 is tracked as /D/1234.
		Native.TrackPageView("/D/" + distance);

		string value = distance + App.UI.GetGameMessage(Message.Game_msg.DISTANCE);
		Owner.Score = distance;
		App.UI.CreateResult(value, Owner.GetClassList(distance), check);
		CustomSaveData.Save();

		m_State = STATE.WAIT;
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
		case STATE.WAIT:
			ExecWait();
			break;
		case STATE.NOW:
			ExecNow();
			break;
		case STATE.TITLE:
			ExecTitle();
			break;
		case STATE.END:
			ExecEnd();
			break;
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// 待機実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecWait()
	{
		App.Sound.PlayBGM( "TITLE" );
		m_State = STATE.NOW;
	}


	//-----------------------------------------------------
	/// <summary>
	/// 実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecNow()
	{
		if( Owner.TitleStartFlag )
		{
			if( App.Ranking.IsSendSuccess )
			{
				// After a successful ranking send, the pending local best is zeroed and
				// preferences are flushed.
				CustomSaveData.save_field.localHighScore = 0;
				PlayerPrefs.Save();
			}
			App.Sound.StopBGM( "TITLE" );
			m_State = STATE.TITLE;
		}
		else if( Owner.RetryOutFlag )
		{
			if( App.Ranking.IsSendSuccess )
			{
				CustomSaveData.save_field.localHighScore = 0;
				PlayerPrefs.Save();
			}
			App.Sound.StopBGM( "TITLE" );
			m_State = STATE.END;
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// タイトル実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecTitle()
	{
		if( Owner.TitleOutFlag )
		{
			Native.enableAds( true );
			Owner.TitleFlagClear();
			Owner.RetryFlagClear();
			Owner.SetGameActive( false );
			Owner.GameClear();
			Owner.ChangeState( GameController.STATE.WAIT );
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// 終了実行
	/// </summary>
	//-----------------------------------------------------
	private void ExecEnd()
	{
		// Unlike the title path, this runs on the first frame in END without waiting for another
		// flag.
		Owner.RetryFlagClear();
		Owner.SetGameActive( false );
		Owner.GameClear();

		Owner.ChangeState( GameController.STATE.INIT );
	}
}
