/*
 * Drives the runner character. A StateManager maps each STATE to a state class registered in
 * Start, and those classes call back into the public Update methods. Clear resets the run and
 * enters WAIT. While PLAYING, input steers the x position, forward power grows with a cap set by
 * distance-based SpeedSetting tiers, invincibility counts down, smoke follows the player and
 * travelled distance accumulates. ApplyFall and ApplyRock play the game-over sound and enter
 * FALL_DEAD. Init must run before Start, because ApplySmoke parents the smoke under the
 * GameController's stage root.
 */
using UnityEngine;


public class Player : MonoBehaviour
{
	private GameController		m_GameController	= null;
	
	Vector3		m_Power				= Vector3.zero;
	Vector3		m_InputPower		= Vector3.zero;
	Vector3		m_PrevPosition		= Vector3.zero;
	public Vector3		AddPower		= Vector3.up;
	public Vector3		AddLeftPower	= new Vector3(-1.0f, 0.0f, 0.0f);
	public Vector3		AddRightPower	= new Vector3(1.0f, 0.0f, 0.0f);
	/// <summary>
	/// FirstSpeed becomes m_Power on each Clear, so every run starts at this velocity.
	/// </summary>
	public Vector3		FirstSpeed		= new Vector3(0.0f, 1000.0f, 0.0f);
	public float		BrakePower		= 0.1f;
	public float		PushAddTimeMax	= 2.0f;
	public float		SpeedMax		= 20.0f;

    public	GameObject	CrushSmokePrefab;
    public	GameObject	RunSlowSmokePrefab;
	
	float			m_Distance;
	bool			m_Pause;
	bool			m_PushFlag;
	Vector3			m_NextPushPoint = Vector3.zero;
	float			m_TraceAdd;

	public	enum	STATE
	{
		WAIT		= 0,
		INIT		= 1,
		PLAYING		= 2,
		FALL_DEAD	= 3,
		DEAD		= 4,
		NUM			= 5,
	}

	private StateManager<STATE, Player>	m_StateManager = new StateManager<STATE, Player> ();
	
	public	void	ChangeState(STATE state)
	{
		m_StateManager.Change (state);
	}
	
	public STATE	GetCurrentStateNo()
	{
		return m_StateManager.CurrentStateNo;
	}
	
	public	GameController	GetGameController()
	{
		return m_GameController;
	}
	
	public	void	Init(GameController controller, GameObject horse)
	{
		m_GameController	= controller;
		m_Horse				= horse;
	}
	
	public	void	Clear(Vector3 pos)
	{
		m_Distance			= 0.0f;
		m_PrevPosition		= pos;
		m_Power				= FirstSpeed;
		m_InputPower		= Vector3.zero;
		m_TraceAdd			= 0.0f;
		m_PushFlag			= false;
		
		// m_Chara is set to RUN before SetChara, so the call below needs initFlag true to get past
		// the unchanged-character early return and reset the sprite.
		m_Chara				= CHARA.RUN;
		m_SpeedKind			= SPEED.SLOW;
		m_UltimateTime		= 0.0f;
		m_UltimateFlag		= false;
		m_UltimateTimeRender= 0.0f;

		m_NextPushPoint		= Vector3.zero;
		m_SpeedIndex		= -1;

		transform.position	= pos;
		
		if( m_RunSlowSmoke != null )
		{
			m_RunSlowSmoke.ClearParticles();
		}
		
		if( m_PlayerCollider != null )
		{
			// The collider is kept at z 0, the same depth that PlayerCollider.UpdatePosition uses.
			pos.z = 0.0f;
			m_PlayerCollider.transform.position	= pos;
		}
		
		if( m_Horse != null )
		{
			m_Horse.SetActive(false);
		}
		
		if( m_MutekiEffect != null )
		{
			m_MutekiEffect.SetActive(false);
		}
		SetChara(m_Chara, true);
		
		ActiveSmoke(false);
		ClearSmoke();
		
		ChangeState(STATE.WAIT);
	}

	void	Awake()
	{
		m_AtlasAnim	= gameObject.GetComponent<AtlasAnim>();
	}
	
	private	AtlasAnim	m_AtlasAnim;
	private PlayerCollider	m_PlayerCollider;
	private GameObject		m_Horse;
	private	GameObject		m_MutekiEffect;
	void	Start ()
	{
		// This throws if the PlayerCollider object or the MutekiEffect child is missing.
		m_PlayerCollider = GameObject.Find("Game/Set/PlayerCollider").GetComponent<PlayerCollider>();
		
		m_MutekiEffect = transform.FindChild("MutekiEffect").gameObject;

		// The states must be registered before the first Change; the states themselves drive every
		// per-frame step.
		m_StateManager.AddState (STATE.WAIT,		typeof(Player_State_Wait),		this);
		m_StateManager.AddState (STATE.INIT,		typeof(Player_State_Init),		this);
		m_StateManager.AddState (STATE.PLAYING,		typeof(Player_State_Playing),	this);
		m_StateManager.AddState (STATE.FALL_DEAD,	typeof(Player_State_FallDead),	this);
		m_StateManager.AddState (STATE.DEAD,		typeof(Player_State_Dead),		this);
		
		m_StateManager.Change (STATE.WAIT);

		ApplySmoke();
	}
	
	void Update ()
	{
		if( m_Pause )
		{
			return ;
		}
	}
	
	public	void	SetActive(bool act)
	{
		if( !act )
		{
			SetPause(true);
		}
		else
		{
			SetPause(false);
		}
	}
	
	public	void	SetPause(bool pause)
	{
		m_Pause = pause;
		PauseSound(pause);
	}
	
	public	bool	CheckPause()
	{
		return m_Pause;
	}
	
	public	bool	IsPlaying()
	{
		if( GetCurrentStateNo() == STATE.PLAYING )
		{
			return true;
		}
		return false;
	}

	public	bool	IsDead()
	{
		if( GetCurrentStateNo() == STATE.DEAD )
		{
			return true;
		}
		return false;
	}

	public	bool	IsDeadNow()
	{
		if( IsDead() )
		{
			return true;
		}
		if( GetCurrentStateNo() == STATE.FALL_DEAD )
		{
			return true;
		}
		return false;
	}
	
	public	bool	IsUltimate()
	{
		return m_UltimateFlag;
	}

	public	void	UpdateControl()
	{
		Vector3		touchPos = Vector3.zero;
		
		// A touch takes priority over the mouse. m_PushFlag is reset only in Clear, so after the
		// first press the player keeps steering toward the last point.
		if( Input.touchCount > 0 )
		{
			touchPos = Input.touches[0].position;
			m_NextPushPoint = touchPos;
			m_TraceAdd = 0.0f;
			m_PushFlag = true;
		}
		else if( Input.GetMouseButton(0) )
		{
			touchPos = Input.mousePosition;
			m_NextPushPoint = touchPos;
			m_TraceAdd = 0.0f;
			m_PushFlag = true;
		}

		if( m_PushFlag )
		{
			// The screen x is centred and scaled to an 800-unit-tall view: on a 1080x1920 screen,
			// a touch at 900 gives (900-540)*(800/1920) = 150.
			float		posX = (m_NextPushPoint.x - Screen.width / 2.0f) * (800.0f / Screen.height);
			Vector3		pos2 = transform.position;
			
			// The player moves at 600 units per second and is clamped so it never passes the
			// target; at 60 fps, a step is about 10 units.
			m_TraceAdd = 600.0f * Time.deltaTime;
			if( transform.position.x <= posX )
			{
				pos2.x += m_TraceAdd;
				if( pos2.x >= posX )
				{
					pos2.x = posX;
				}
				transform.position	= pos2;
			}
			else
			{
				pos2.x -= m_TraceAdd;
				if( pos2.x <= posX )
				{
					pos2.x = posX;
				}
				transform.position	= pos2;
			}
		}
	}

	public	void	Init()
	{
		if( m_AtlasAnim != null )
		{
			m_AtlasAnim.SetSpeed(0.0f);
		}
	}
	
	public	void	UpdatePhysics()
	{
		float		speedMax = SpeedMax;
		
		m_Power				+= AddPower * Time.deltaTime;
		int	length = SpeedSetting.Length;
		// The tiers are scanned from last to first, and the first one with Distance at or below
		// the current distance sets the cap; with {0,20} and {100,30}, a distance of 150 gives 30.
		// Reaching a higher tier above index 0 plays the sound and sets concentration time once,
		// while tier 0 is recorded silently because m_SpeedIndex starts at -1.
		for( int i = length - 1 ; i >= 0 ; i-- )
		{
			if( SpeedSetting[i].Distance <= GetDistance() )
			{
				speedMax = SpeedSetting[i].Speed;
				if( m_SpeedIndex < i )
				{
					if( i != 0 )
					{
						m_GameController.SetConcentrationTime(2.0f);
						App.Sound.PlaySE("ADD_FORCE", -1.0f, 0.0f, false);
					}
					m_SpeedIndex = i;
				}
				break;
			}
		}
		// Only the upward y speed is capped; there is no lower bound.
		if( m_Power.y >= speedMax )
		{
			m_Power.y			= speedMax;
		}

		// During invincibility, the fixed UltimateSpeed replaces the tier cap in either direction.
		if( m_UltimateFlag )
		{
			m_Power.y = UltimateSpeed;
		}
		
		if( m_AtlasAnim != null )
		{
			// The animation rate is a ratio to SpeedMax, so an UltimateSpeed of 50 with a SpeedMax
			// of 20 plays at 2.5 times.
			m_AtlasAnim.SetSpeed(m_Power.y / SpeedMax);
		}
		
		transform.position	+= m_Power * Time.deltaTime;
		
		Vector3	pos = transform.position;
		// x is clamped to plus or minus PlayerCameraWidth times the aspect ratio; a width of 300
		// on 480x800 gives plus or minus 180.
		if( pos.x <= -m_GameController.PlayerCameraWidth * ((float)Screen.width / (float)Screen.height) )
		{
			pos.x = -m_GameController.PlayerCameraWidth * ((float)Screen.width / (float)Screen.height);
		}
		if( pos.x >= m_GameController.PlayerCameraWidth * ((float)Screen.width / (float)Screen.height) )
		{
			pos.x = m_GameController.PlayerCameraWidth * ((float)Screen.width / (float)Screen.height);
		}
		transform.position = pos;
	}
	
	public	enum	CHARA
	{
		RUN			= 0,
		FALL		= 1,
		ROCK_HIT	= 2,
		NUM			= 3,
	}
	private	CHARA				m_Chara;

	public void	UpdateSmoke()
	{
		ActiveSmoke(false);

		// Emission is first switched off and then back on while the speed kind is SLOW, and forced
		// off once the player is dying or dead.
		if( (m_SpeedKind == SPEED.SLOW) && (m_RunSlowSmoke != null) && (!m_RunSlowSmoke.emit) )
		{
			m_RunSlowSmoke.emit = true;
		}
		
		if( IsDeadNow() && (m_RunSlowSmoke != null) )
		{
			m_RunSlowSmoke.emit = false;
		}
	}

	public void	ClearSmoke()
	{
		if( m_RunSlowSmoke != null )
		{
			m_RunSlowSmoke.ClearParticles();
		}
	}

	public	void	ActiveSmoke(bool act)
	{
		if( m_RunSlowSmoke != null )
		{
			m_RunSlowSmoke.emit = act;
		}
	}
	
	public	void	ApplyCrushSmoke()
	{
		GameObject	go = null;
		if( CrushSmokePrefab != null )
		{
			go = Common.AddChild(gameObject, CrushSmokePrefab);
			go.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		}
	}

	public	void	ApplySmoke()
	{
		GameObject	go = null;
		// The smoke is created only once and lives under the stage root, not the player, so
		// UpdateEffect moves it each frame.
		if( m_RunSlowSmoke == null )
		{
			if( RunSlowSmokePrefab != null )
			{
				go = Common.AddChild(m_GameController.GetStageRoot(), RunSlowSmokePrefab);
				m_RunSlowSmoke = go.GetComponent<ParticleEmitter>();
				m_RunSlowSmoke.transform.localPosition = m_EffectPos;
			}
		}
	}

	public void	SoundClear()
	{
	}

	public	void	SetPrevPosition(Vector3 pos)
	{
		m_PrevPosition	= pos;
	}
	
	public	Vector3	GetPrevPosition()
	{
		return m_PrevPosition;
	}
	
	public	void	ApplyFall(Vector3 pos)
	{
		if( GetCurrentStateNo() != STATE.PLAYING )
		{
			return ;
		}
		// Any remaining invincibility time makes the fall harmless; ApplyRock performs neither
		// this check nor the state check.
		if( m_UltimateTime > 0.0f )
		{
			return ;
		}
		App.Sound.PlaySE("GAME_OVER", -1.0f, 0.0f, false);
		ApplyCrushSmoke();
		SetChara(Player.CHARA.FALL);
		ChangeState(STATE.FALL_DEAD);
	}

	public	void	ApplyRock(Vector3 pos)
	{
		App.Sound.PlaySE("GAME_OVER", -1.0f, 0.0f, false);
		ApplyCrushSmoke();
		SetChara(Player.CHARA.ROCK_HIT);
		ChangeState(STATE.FALL_DEAD);
	}
	
	public	void	SetChara(CHARA chara, bool	initFlag = false)
	{
		string	motionName = string.Empty;
		if( m_AtlasAnim == null )
		{
			return ;
		}
		// Asking for the current character does nothing unless initFlag forces a refresh.
		if( (m_Chara == chara) && !initFlag )
		{
			return ;
		}
		if( chara == CHARA.RUN )
		{
			motionName = "motion_run";
			m_AtlasAnim.SetSpriteName(motionName);
			m_AtlasAnim.enabled = true;
		}
		if( chara == CHARA.FALL )
		{
			motionName = "motion_dead";
			m_AtlasAnim.SetSpriteName(motionName);
			// The dead motion is shown with the animation disabled, so the sprite holds one frame.
			m_AtlasAnim.enabled = false;
		}
		if( chara == CHARA.ROCK_HIT )
		{
			motionName = "motion_dead";
			m_AtlasAnim.SetSpriteName(motionName);
			m_AtlasAnim.enabled = false;
		}
		m_Chara = chara;
	}
	
	public	void		AddDistance(float point)
	{
		// Negative steps count as zero, so the distance never decreases.
		if( point <= 0.0f )
		{
			point	= 0.0f;
		}
		m_Distance	+= point;
	}
	
	public	float		GetDistance()
	{
		// Distance is stored in raw units and reported divided by 10, so 1500 units read as 150.
		return m_Distance / 10.0f;
	}

	public enum SPEED
	{
		SLOW	= 0,
		MEDIUM	= 1,
		FAST	= 2,
		GOD		= 3,
		ULTIMATE= 4,
		NUM		= 5,
	}
	
	[System.Serializable]
	public	class	SpeedCap
	{
		public	int		Distance;
		public	int		Speed;
	}
	
	public SpeedCap[]	SpeedSetting;
	private SPEED		m_SpeedKind;
	
	public float		UltimateTime = 10.0f;
	public float		UltimateSpeed = 50.0f;
	private float		m_UltimateTime;
	private	bool		m_UltimateFlag;
	private float		m_UltimateTimeRender;
	private	float		UltimateSpeedRender = 0.1f;
	
	public	void		UpdateUltimate()
	{
		if( m_UltimateTime > 0.0f )
		{
			m_UltimateTime -= Time.deltaTime;
			// In the last 2 seconds, the renderer blinks at an interval that shrinks with the time
			// left: at 1 second left, it is 0.1*(1/2) = 0.05 s.
			if( m_UltimateTime <= 2.0f )
			{
				m_UltimateTimeRender -= Time.deltaTime;
				if( m_UltimateTimeRender <= 0.0f )
				{
					if( m_UltimateTime > 0.0f ) m_UltimateTimeRender = UltimateSpeedRender * (m_UltimateTime / 2.0f);
					else m_UltimateTimeRender = 0.0f;
					
					if( renderer.enabled ) renderer.enabled = false;
					else renderer.enabled = true;
				}
			}
			// When the timer expires, the flags are cleared, the sprite is made visible and the
			// invincibility effect is hidden.
			if( m_UltimateTime <= 0.0f )
			{
				m_UltimateTime = 0.0f;
				m_UltimateFlag = false;
				m_UltimateTimeRender = 0.0f;
				renderer.enabled = true;
				m_MutekiEffect.SetActive(false);
			}
		}
	}
	
	public	void		ApplyUltimate()
	{
		m_UltimateTime = UltimateTime;
		m_UltimateFlag = true;
		// The ratio here is 1, so the interval starts at UltimateSpeedRender; blinking only begins
		// once 2 seconds remain.
		m_UltimateTimeRender = UltimateSpeedRender * (m_UltimateTime / UltimateTime);
		renderer.enabled = true;
		m_MutekiEffect.SetActive(true);
		
		App.Sound.PlaySE("RANK_UP", -1.0f, 0.0f, false);
	}
	
	public	void	PlaySound()
	{
		StopSound();
		// Any previous loop is stopped first so only one walking handle is held; a handle of 0
		// means no sound is playing.
		m_hWalkSound = App.Sound.PlaySE("MOVE", 1, 0.0f, true);
	}
	
	public	void	PauseSound(bool pause)
	{
		if( App.Sound != null )
		{
			App.Sound.PauseSE(m_hWalkSound, pause);
		}
	}
	
	public	void	StopSound()
	{
		if( m_hWalkSound != 0 )
		{
			App.Sound.StopSE(m_hWalkSound, 0.0f);
			m_hWalkSound = 0;
		}
	}
	
	public	GameObject	GetHorse()
	{
		return m_Horse;
	}
	
	private	int			m_hWalkSound;
	
	private	ParticleEmitter		m_RunSlowSmoke;
	private	Vector3	m_EffectPos = new Vector3(0.0f, -40.0f, 0.0f);
	public	void	UpdateEffect()
	{
		if( m_RunSlowSmoke != null )
		{
			m_RunSlowSmoke.transform.position = transform.position + m_EffectPos;
		}
	}
	
	private	int	m_SpeedIndex = -1;
}
