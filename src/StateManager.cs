/*
 * Keeps states by id as components on the owner's object and switches among them. Change disables
 * and exits the current state, records the new id, then enables and enters the state found for it.
 * Unity updates only enabled behaviours, so only the current state ticks.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------
/// <summary>
/// ステート管理
/// 登録前の遷移は番号だけを記録する
/// </summary>
//-----------------------------------------------------
public class StateManager<TState, TOwner> where TOwner : MonoBehaviour
{
	private Dictionary<TState, State<TOwner>>	m_States = new Dictionary<TState, State<TOwner>>();
	private State<TOwner>	m_Current;			// 現在のステート
	private TState			m_CurrentStateNo;	// 現在のステート番号

	public TState CurrentStateNo { get { return m_CurrentStateNo; } }

	//-----------------------------------------------------
	/// <summary>
	/// ステート登録（所有者のオブジェクトに無効で付ける）
	/// </summary>
	//-----------------------------------------------------
	public void AddState( TState id, System.Type type, TOwner owner )
	{
		State<TOwner> state = owner.gameObject.AddComponent( type ) as State<TOwner>;
		state.Owner = owner;
		// Disabled so that it gets no Update until Change selects it.
		state.enabled = false;
		m_States[ id ] = state;
	}

	//-----------------------------------------------------
	/// <summary>
	/// ステート遷移（同じ番号でも離脱・進入する）
	/// </summary>
	//-----------------------------------------------------
	public void Change( TState id )
	{
		if( m_Current != null )
		{
			m_Current.enabled = false;
			m_Current.OnExit();
		}

		m_CurrentStateNo = id;
		// On a miss TryGetValue sets m_Current to null, so no state runs.
		m_States.TryGetValue( id, out m_Current );

		if( m_Current != null )
		{
			m_Current.enabled = true;
			m_Current.OnEnter();
		}
	}
}
