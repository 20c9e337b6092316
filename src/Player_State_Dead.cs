/*
 * Terminal player state whose enter, exit and update hooks do nothing.
 */
using UnityEngine;


public class Player_State_Dead : State<Player>
{
	public override void OnEnter()
	{
	}
	
	public override void OnExit()
	{
	}

	void Update ()
	{
	}
}
