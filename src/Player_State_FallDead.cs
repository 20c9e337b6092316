/*
 * Plays the player's death: entering stops the game music and smoke and shows the horse at the
 * player's x and y. FREEZE lasts one update before FALL moves the horse upward, and exiting hides
 * the horse again.
 */
using UnityEngine;


public class Player_State_FallDead : State<Player>
{
	private float		m_Time;
	private	float		m_Speed;
	private GameObject	m_Horse;
	
	public	enum	STATE
	{
		FREEZE		= 0,
		FALL		= 1,
		NUM			= 2,
	}
	private STATE		m_State;
	
	public override void OnEnter()
	{
		GameController	gameController = Owner.GetGameController();
		if( gameController != null )
		{
			gameController.StopGameBGM(0.0f);
		}

		Owner.SoundClear();
		Owner.ActiveSmoke(false);
		
		m_Horse		= Owner.GetHorse();
		m_State		= STATE.FREEZE;
		m_Time		= 0.0f;
		m_Speed		= 400.0f;
		if( m_Horse != null )
		{
			m_Horse.SetActive(true);
			Vector3		pos = Owner.transform.position;
			pos.z = m_Horse.transform.position.z;
			m_Horse.transform.position = pos;
		}
	}
	
	public override void OnExit()
	{
		if( m_Horse != null )
		{
			m_Horse.SetActive(false);
		}
	}
	
	void	ExecFreeze()
	{
		m_State = STATE.FALL;
	}
	
	void	ExecFall()
	{
		// This needs a horse; it runs only after OnEnter has cached a non-null one.
		Vector3 pos = m_Horse.transform.position;
		pos.y += m_Speed * Time.deltaTime;
		m_Horse.transform.position = pos;
		
		m_Time += Time.deltaTime;
		// After 2 seconds at 400 units per second, the horse has risen 800 units and the player
		// becomes DEAD.
		if( m_Time >= 2.0f )
		{
			m_Time = 0.0f;
			Owner.ChangeState(Player.STATE.DEAD);
		}
	}

	void Update ()
	{
		switch( m_State )
		{
		case STATE.FREEZE:
			{
				ExecFreeze();
			}
			break;
		case STATE.FALL:
			{
				ExecFall();
			}
			break;
		}
	}
}
