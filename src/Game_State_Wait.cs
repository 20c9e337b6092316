/*
 * While the game waits, sets GameController's Facebook link name and URL every frame from the game
 * title and URL messages; entering and leaving do nothing.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// ゲーム状態[待機]
/// </summary>
//-----------------------------------------------------
public class Game_State_Wait : State< GameController >
{
	
	//-----------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	//-----------------------------------------------------
	public override void OnEnter()
	{
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 終了
	/// </summary>
	//-----------------------------------------------------
	public override void OnExit()
	{
	}

	
	//-----------------------------------------------------
	/// <summary>
	/// 更新
	/// </summary>
	//-----------------------------------------------------
	void Update()
	{
		// Refreshed each frame, so a message change takes effect on the next frame.
		Owner.Facebook.LinkName = App.UI.GetGameMessage( Message.Game_msg.GAME_TITLE );
		Owner.Facebook.LinkURL  = App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}
}
