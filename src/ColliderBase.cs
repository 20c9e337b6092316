/*
 * Tags a collider with a kind from KIND and a linked parent object. Both are set in the inspector
 * and read through GetKind and GetParentObject.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// コライダー基本
/// </summary>
//-----------------------------------------------------
public class ColliderBase : MonoBehaviour
{
	public enum KIND
	{
		GROUND = 0,
		CRUSH,
		COIN,
		WALL,
		FAN,
		FOOD,

		/// <summary>
		/// NUM marks the count of kinds, not a kind.
		/// </summary>
		NUM,
	}

	[SerializeField]
	KIND		m_Kind;
	[SerializeField]
	GameObject	m_ParentObject;


	//-----------------------------------------------------
	/// <summary>
	/// 種類取得
	/// </summary>
	//-----------------------------------------------------
	public KIND GetKind()
	{
		return m_Kind;
	}


	//-----------------------------------------------------
	/// <summary>
	/// 親オブジェクト取得
	/// </summary>
	//-----------------------------------------------------
	public GameObject GetParentObject()
	{
		return m_ParentObject;
	}
}
