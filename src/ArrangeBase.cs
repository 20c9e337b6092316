/*
 * Places one decorative map object (an arrangement) at map X/Y coordinates and switches its
 * visibility as a unit: child colliders, render layer, static flag and the AtlasAnim component.
 * Awake caches the transform, child colliders and exSprite. Init must follow, since it fetches the
 * AtlasAnim that SetVisible and Update switch. ActiveAnimation places the object from an offset
 * plus the stored coordinates, and Update keeps its animation running only while it is less than
 * 400 units above the main camera.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// アレンジ基本
/// </summary>
//-----------------------------------------------------
public class ArrangeBase : MonoBehaviour
{
	int				m_MaptipNo;					// マップチップの種類
	float			m_XPosition;				// X座標
	float			m_YPosition;				// Y座標
	exSprite		m_Sprite;					// スプライト

	AtlasAnim		m_AtlasAnim;
	bool			m_Visible;
	/// <summary>
	/// One slot per direct child, filled in Awake. A slot stays null when its child has no
	/// collider, and the array itself stays null when there are no children.
	/// </summary>
	Collider[]		m_Child;

	Transform		m_Trans;					// トランスフォーム
	Transform		m_CameraTrans;				// カメラトランスフォーム

	
	//-----------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	//-----------------------------------------------------
	void Awake()
	{
		Vector3 pos = Vector3.zero;

		m_Trans = transform;

		if( transform.GetChildCount() > 0 )
		{
			m_Child = new Collider[ transform.GetChildCount() ];
		}

		if( m_Child != null )
		{
			for( int i = 0; i < m_Child.Length; i++ )
			{
				m_Child[ i ] = transform.GetChild( i ).gameObject.collider;
			}

			for( int i = 0; i < m_Child.Length; i++ )
			{
				if( m_Child[ i ] != null )
				{
					// The child's world position, with z negated, is written back as its local
					// position.
					pos = m_Child[ i ].gameObject.transform.position;
					pos.z = -pos.z;
					m_Child[ i ].gameObject.transform.localPosition = pos;

					// Colliders start disabled; SetVisible turns them on together with the object.
					m_Child[ i ].enabled = false;
				}
			}
		}

		m_Sprite = transform.GetComponent<exSprite>();
		if( m_Sprite != null )
		{
			m_Sprite.useTextureOffset = false;
		}
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	//-----------------------------------------------------
	public void Init( int maptipNo, float x, float y, bool act )
	{
		m_MaptipNo = maptipNo;
		m_XPosition = x;
		m_YPosition = y;

		// Fetched before the calls below so that SetVisible can enable or disable the animation.
		m_AtlasAnim = gameObject.GetComponent<AtlasAnim>();

		// For example, maptip 7 gives the name Arrange_007.
		gameObject.name = "Arrange_" + m_MaptipNo.ToString( "D3" );
		gameObject.SetActive( true );

		// ActiveAnimation places the object at (x, y) with visibility act. SetVisible(true, true)
		// then makes it visible and zeroes its world x and y.
		ActiveAnimation( Vector3.zero, act );
		SetVisible( true, true );
	}


	//-----------------------------------------------------
	/// <summary>
	/// マップチップ番号取得
	/// </summary>
	//-----------------------------------------------------
	public int GetMaptipNo()
	{
		return m_MaptipNo;
	}


	//-----------------------------------------------------
	/// <summary>
	/// Y座標取得
	/// </summary>
	//-----------------------------------------------------
	public float GetYPosition()
	{
		return m_YPosition;
	}



	//-----------------------------------------------------
	/// <summary>
	/// 可視取得
	/// </summary>
	//-----------------------------------------------------
	public bool GetVisible()
	{
		return m_Visible;
	}


	//-----------------------------------------------------
	/// <summary>
	/// 可視設定
	/// </summary>
	//-----------------------------------------------------
	public void SetVisible( bool visible, bool clearFlag=false )
	{
		m_Visible = visible;

		if( m_Child != null )
		{
			for( int i = 0; i < m_Child.Length; i++ )
			{
				if( m_Child[ i ] != null )
				{
					m_Child[ i ].enabled = m_Visible;
				}
			}
		}

		if( m_Visible )
		{
			gameObject.layer = LayerMask.NameToLayer( "Arrange" );
		}
		else
		{
			// Static is cleared when hiding; ActiveAnimation sets it again only when activating.
			gameObject.isStatic = false;
			gameObject.layer = LayerMask.NameToLayer( "NonDraw" );
		}

		if( m_AtlasAnim != null )
		{
			m_AtlasAnim.enabled = m_Visible;
		}

		if( clearFlag )
		{
			// Only x and y are reset; z keeps its value.
			Vector3 pos = transform.position;
			pos.x = 0;
			pos.y = 0;
			transform.position = pos;
		}
	}

	public void Update()
	{
		// The camera is looked up lazily and retried each frame until one exists.
		if( m_CameraTrans == null )
		{
			m_CameraTrans = Camera.mainCamera.transform;
		}
		if( m_Visible &&
			m_CameraTrans != null &&
			m_AtlasAnim != null )
		{
			// Example: an object at y 1500 with the camera at 1200 gives 300, which is under 400,
			// so the animation runs. Anything below the camera also counts as in range.
			if( m_Trans.position.y - m_CameraTrans.position.y < 400.0f )
			{
				m_AtlasAnim.enabled = true;
			}
			else
			{
				m_AtlasAnim.enabled = false;
			}
		}
	}

	//-----------------------------------------------------
	/// <summary>
	/// アニメーション有効化
	/// </summary>
	//-----------------------------------------------------
	public void ActiveAnimation( Vector3 offset, bool act )
	{
		SetVisible( act );

		Vector3 pos = offset;
		pos.x += m_XPosition;
		pos.y += m_YPosition;
		// The current world z is kept and assigned as local z, while x and y come from the offset
		// plus the stored map coordinates.
		pos.z = m_Trans.position.z;
		m_Trans.localPosition = pos;

		if( act )
		{
			gameObject.isStatic = true;
		}
	}


	//-----------------------------------------------------
	/// <summary>
	/// オフセット取得
	/// </summary>
	//-----------------------------------------------------
	public Vector2 GetOffset()
	{
		// Falls back to a zero offset when there is no exSprite.
		if( m_Sprite != null )
		{
			return m_Sprite.offset;
		}
		return Vector2.zero;
	}


	//-----------------------------------------------------
	/// <summary>
	/// 位置取得
	/// </summary>
	//-----------------------------------------------------
	public Vector3 GetPosition()
	{
		return m_Trans.position;
	}
}
