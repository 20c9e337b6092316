using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ステート基本
/// 所有者のオブジェクトに付き、現在のステートの間だけ有効になる
/// （有効な間だけ Update / LateUpdate が呼ばれる）
/// </summary>
//-----------------------------------------------------
public class State<T> : MonoBehaviour where T : MonoBehaviour
{
	private T	m_Owner;						// 所有者

	public T Owner { get { return m_Owner; } set { m_Owner = value; } }

	//-----------------------------------------------------
	/// <summary>
	/// ステート進入
	/// </summary>
	//-----------------------------------------------------
	public virtual void OnEnter()
	{
	}

	//-----------------------------------------------------
	/// <summary>
	/// ステート離脱
	/// </summary>
	//-----------------------------------------------------
	public virtual void OnExit()
	{
	}
}
