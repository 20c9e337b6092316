/*
 * Runs the walking loop while PLAYING and, on each unpaused frame, the player's update steps in a
 * fixed order.
 */
using UnityEngine;


public class Player_State_Playing : State<Player>
{
	public override void OnEnter()
	{
		Owner.PlaySound();
	}
	
	public override void OnExit()
	{
		Owner.StopSound();
	}

	void Update ()
	{
		if( Owner.CheckPause() )
		{
			return ;
		}
		Owner.UpdateUltimate();
		Owner.UpdateControl();
		// The position is recorded after steering and before physics, so the distance added at the
		// end is this frame's forward y movement.
		Owner.SetPrevPosition(transform.position);
		Owner.UpdatePhysics();
		Owner.UpdateEffect();
		Owner.UpdateSmoke();
		Owner.AddDistance(transform.position.y - Owner.GetPrevPosition().y);
	}
	
	void LateUpdate()
	{
		if( !Owner.IsDeadNow() )
		{
			Owner.GetGameController().UpdateStageCamera(true);
		}
	}
}
