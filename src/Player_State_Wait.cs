/*
 * On entering WAIT, the player's animation speed is set to zero.
 */
using UnityEngine;


public class Player_State_Wait : State<Player>
{
	public override void OnEnter()
	{
		Owner.Init();
	}
	
	public override void OnExit()
	{
	}

	void Update ()
	{
	}
}
