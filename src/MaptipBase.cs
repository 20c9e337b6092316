/*
 * A map tile component that caches its child colliders, transform and exSprite on Awake. It also
 * records the tile number and grid coordinates given to Init. SetUse switches the child colliders
 * and moves the object between the "Stage" and "NonDraw" layers. SetPosition places the tile and
 * marks it static, while releasing it clears the static flag. Awake must have run before
 * SetPosition or GetPosition, because both use the cached transform.
 */
using UnityEngine;

public class MaptipBase : MonoBehaviour
{
	public	int		m_MaptipNo;
	public	int		m_XPosition;
	public	int		m_YPosition;
	public	bool	m_Use;

	private	Collider[]	m_Child;
	private	exSprite	m_Sprite;
	private	Transform	m_Trans;
	void	Awake()
	{
		Vector3		pos = Vector3.zero;
		
		m_Trans = transform;
		if( transform.GetChildCount() > 0 )
		{
			m_Child = new Collider[transform.GetChildCount()];
		}
		
		if( m_Child != null )
		{
			for(int i = 0 ; i < m_Child.Length ; i++)
			{
				// A child without a collider leaves a null slot, and later loops skip null slots.
				m_Child[i] = transform.GetChild(i).gameObject.collider;
			}
			for(int i = 0 ; i < m_Child.Length ; i++)
			{
				if( m_Child[i] != null )
				{
					pos = m_Child[i].gameObject.transform.position;
					// Each collider is moved to its world position with z negated, used as a local
					// position, and starts disabled until SetUse(true).
					pos.z = -pos.z;
					m_Child[i].gameObject.transform.localPosition = pos;
					m_Child[i].enabled = false;
				}
			}
		}

		m_Sprite		= transform.GetComponent<exSprite>();
		if( m_Sprite != null )
		{
			m_Sprite.useTextureOffset	= false;
		}
	}

	public	void	Init(int maptipNo, int x, int y, bool act)
	{
		m_MaptipNo		= maptipNo;
		m_XPosition		= x;
		m_YPosition		= y;
		
		// Init marks the tile in use whatever value act has.
		SetUse(true);
	}

	public	void	Release()
	{
		SetUse(false);
	}

	public	int	GetMaptipNo()
	{
		return m_MaptipNo;
	}

	public	int	GetXPosition()
	{
		return m_XPosition;
	}
	
	public	int	GetYPosition()
	{
		return m_YPosition;
	}

	public	bool	CheckUse()
	{
		return m_Use;
	}

	public	void	SetUse(bool use)
	{
		m_Use				= use;
		
		if( m_Child != null )
		{
			for(int i = 0 ; i < m_Child.Length ; i++)
			{
				if( m_Child[i] != null )
				{
					m_Child[i].enabled	= m_Use;
				}
			}
		}
		
		if( m_Use )
		{
			gameObject.layer	= LayerMask.NameToLayer("Stage");
		}
		else
		{
			// The static flag is cleared so a released tile can be moved again, and the NonDraw
			// layer takes it out of the Stage layer.
			gameObject.isStatic = false;
			gameObject.layer	= LayerMask.NameToLayer("NonDraw");
		}
	}

	public	void	SetPosition(Vector3 offset, Vector3 pos)
	{
		m_Trans.position = offset + pos;
		gameObject.isStatic = true;
	}
	
	public	void	SetOffset(Vector2 offset, Vector3 pos)
	{
		Vector2	pos2 = offset;
		pos2.x += pos.x;
		pos2.y += pos.y;
		if( m_Sprite != null )
		{
			// Without an exSprite, the offset is dropped and GetOffset reports zero.
			m_Sprite.offset = pos2;
		}
	}

	public	Vector3	GetPosition()
	{
		return m_Trans.position;
	}
	
	public	Vector2	GetOffset()
	{
		if( m_Sprite != null )
		{
			return m_Sprite.offset;
		}
		return Vector2.zero;
	}
}
