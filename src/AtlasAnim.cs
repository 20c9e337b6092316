using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// アトラスアニメ
/// 名前のスプライトのコマを速度に合わせて進める
/// </summary>
//-----------------------------------------------------
public class AtlasAnim : MonoBehaviour
{
	public float	FrameRate = 12.0f;			// 1秒のコマ数
	public int		FrameCount = 4;				// モーションのコマ数

	string			m_SpriteName = string.Empty;	// モーション名
	float			m_Speed = 1.0f;				// 再生速度
	float			m_Time;						// 再生時間
	exSprite		m_Sprite;

	void Awake()
	{
		m_Sprite = GetComponent<exSprite>();
	}

	public void SetSpeed( float speed )
	{
		m_Speed = speed;
	}

	public void SetSpriteName( string name )
	{
		m_SpriteName = name;
		m_Time = 0.0f;
		Apply();
	}

	void Update()
	{
		m_Time += Time.deltaTime * m_Speed;
		Apply();
	}

	// 今のコマをスプライトに反映
	void Apply()
	{
		if( m_Sprite != null )
		{
			m_Sprite.spriteName = m_SpriteName + "_" + ( (int)( m_Time * FrameRate ) % FrameCount ).ToString( "D2" );
		}
	}
}
