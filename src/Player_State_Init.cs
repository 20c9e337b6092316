/*
 * Player state registered for INIT; all of its hooks are empty.
 */
using UnityEngine;


public class Player_State_Init : State<Player>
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
