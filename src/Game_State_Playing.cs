/*
 * Runs the main play loop for GameController each frame. GameUpdate handles pause requests, death,
 * the in-run best-score notice, the coin-triggered ultimate state and the concentration overlay;
 * MapUpdate then advances map segments. On paused frames both steps stop early, except that
 * results keep updating.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ゲーム状態[プレイ]
/// </summary>
//-----------------------------------------------------
public class Game_State_Playing : State< GameController >
{
	GameObject	m_Concentration;				// コンセントレーション

	
	//-----------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	//-----------------------------------------------------
	public override void OnEnter()
	{
		// Cleared on entry so a menu request left over from an earlier state does not pause at
		// once.
		GameController.GoMenuFlag = false;

		m_Concentration = Owner.GetConcentration();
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
	/// ゲーム状態の更新
	/// </summary>
	//-----------------------------------------------------
	private void GameUpdate()
	{
		// Runs before the pause check, so it is called even on paused frames.
		Owner.UpdateResult();

		if( !GameController.CheckPause() )
		{
			if( Common.IsEscapeUp() ||
				GameController.GoMenuFlag )
			{
				// A menu request is ignored while the player is dying, and GoMenuFlag stays set
				// until it can be honoured.
				if( !Owner.GetPlayer.IsDeadNow() )
				{
					App.Sound.PlaySE( "OK" );
					GameController.GoMenuFlag = false;
					Owner.ChangeState( GameController.STATE.PAUSE );
					return;
				}
			}
		}
		else
		{
			return;
		}

		if( Owner.GetPlayer.IsDead() )
		{
			Owner.ChangeState( GameController.STATE.DEAD );
			return;
		}

		// Fires once per run: only when a saved best distance exists (greater than 0), the
		// truncated current distance passes it, and BestScoreUpdate is not yet set.
		if( !Owner.BestScoreUpdate &&
			0 < CustomSaveData.save_field.highScoreDistance &&
			CustomSaveData.save_field.highScoreDistance < (int)Owner.GetPlayer.GetDistance() )
		{
			//ハイスコア更新
			Owner.BestScoreUpdate = true;
			Owner.BestScoreUpdateActive( true );

			App.Sound.PlaySE( "HIGH_SCORE" );
		}

		// At 100 or more coins the player becomes ultimate and the coin count restarts at 0.
		if( Owner.GetCoin >= 100 )
		{
			//無敵状態に
			Owner.GetPlayer.ApplyUltimate();
			Owner.GetCoin = 0;
		}

		if( Owner.GetPlayer.IsUltimate() ||
			Owner.GetConcentrationTime() > 0.0f)
		{
			Owner.AddConcentrationTime( -Time.deltaTime );
			if( m_Concentration != null )
			{
				Vector3 pos = Owner.GetPlayer.transform.position;
				// The overlay scrolls down 2000 units per second. Past -800 it wraps using the C#
				// remainder, which keeps the sign, so -805 becomes -5.
				Owner.ConcentrationPos -= 2000.0f * Time.deltaTime;
				if (Owner.ConcentrationPos <= -800.0f)
				{
					Owner.ConcentrationPos %= 800.0f;
				}
				
				// The overlay is centred horizontally and follows the player's height plus the
				// scroll offset.
				pos.x = 0.0f;
				pos.y += Owner.ConcentrationPos;

				m_Concentration.transform.position = pos;
				m_Concentration.SetActive( true );
			}
		}
		else
		{
			if( m_Concentration != null )
			{
				if( m_Concentration.activeSelf )
				{
					m_Concentration.transform.position = Vector3.zero;
					m_Concentration.SetActive( false );
				}
			}
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// マップ状態の更新
	/// </summary>
	//-----------------------------------------------------
	void MapUpdate()
	{
		if( GameController.CheckPause() )
		{
			return;
		}

		// While the player is dying, reset points and map selection are not updated.
		if( !Owner.GetPlayer.IsDeadNow() )
		{
			Owner.UpdateResetPoint();
			// Once the distance reaches 287.55002 the next map is selected; the check repeats
			// every frame the distance stays at or above it.
			if( Owner.GetMapDistance() >= 287.55002f )
			{
				Owner.NextMapSelect();
			}
		}
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 更新
	/// </summary>
	//-----------------------------------------------------
	void Update()
	{
		GameUpdate();
		MapUpdate();
	}


}
