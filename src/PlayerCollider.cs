/*
 * A trigger collider that follows the player's x and y at depth 0 each frame and resolves
 * contacts. Coins on a visible ArrangeBase are credited through GameController, and CRUSH contacts
 * call Player.ApplyFall unless the ultimate flag is set. Init must supply the controller and
 * player before any trigger fires.
 */
using UnityEngine;


public class PlayerCollider : MonoBehaviour
{
	private	bool			m_Pause;
	private	Player			m_Player;
	private GameController	m_GameController;
	private	bool			m_UltimateFlag;
	
	// Use this for initialization
	public	void	Init(GameController controll, Player player)
	{
		m_GameController	= controll;
		m_Player			= player;
	}
	
	public	void	SetPause(bool pause)
	{
		m_Pause = pause;
	}
	
	public	void	SetUltimate(bool act)
	{
		m_UltimateFlag = act;
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_Pause )
		{
			return ;
		}

		UpdatePosition();
	}
	

	public void	UpdatePosition()
	{
		if( m_Pause )
		{
			return ;
		}
		
		if( m_Player != null )
		{
			Vector3		pos = m_Player.transform.position;
			pos.z = 0.0f;
			transform.position = pos;
		}
	}
	
	void OnTriggerEnter(Collider collision)
	{
		Vector3		pos = Vector3.zero;
		ColliderBase	collider = null;
		ArrangeBase		arrangeBase = null;
		GameObject		go = null;
				
		if( m_Pause )
		{
			return ;
		}
		if( m_Player )
		{
			// Contacts are ignored while the player is dead or in any state other than PLAYING.
			if( m_Player.IsDead() )
			{
				return ;
			}
			if( !m_Player.IsPlaying() )
			{
				return ;
			}
		}

		// Objects without a ColliderBase are ignored.
		collider = collision.gameObject.GetComponent<ColliderBase>();
		if( collider == null )
		{
			return ;
		}
		
		go = collider.GetParentObject();
		ColliderBase.KIND	kind = collider.GetKind();
		
		pos = collision.gameObject.transform.position;
		if( (kind == ColliderBase.KIND.COIN) && (go != null) )
		{
			arrangeBase	= go.GetComponent<ArrangeBase>();
			if( arrangeBase != null )
			{
				// Coins are collected whether or not the player is invincible.
				if( arrangeBase.GetVisible() )
				{
					m_GameController.ApplyCoin(arrangeBase.transform.parent, arrangeBase.transform.position);
					arrangeBase.ActiveAnimation(Vector3.zero, false);
					App.Sound.PlaySE("COIN_GET", -1.0f, 0.0f, false);
				}
			}
		}
		
		// This flag is separate from the player's invincibility timer, which ApplyFall checks as
		// well.
		if( (kind == ColliderBase.KIND.CRUSH) && !m_UltimateFlag )
		{
			m_Player.ApplyFall(pos);
		}
	}
}
