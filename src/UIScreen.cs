/*
 * A screen that plays its Open animation when opened and passes button presses, by button name, to
 * GameControllerBase. Opening ends at once when there is no Animation or the clip cannot play.
 * Otherwise OnUpdateMain polls until the animation stops. Navigation buttons close the screen
 * before making their request, and share buttons leave it open.
 */
using UnityEngine;

//-----------------------------------------------------
/// <summary>
/// タイトル・ポーズ・リザルト画面
/// ボタン名で GameControllerBase に要求する
/// 開くアニメーションの間はボタンも戻るキーも効かない
/// </summary>
//-----------------------------------------------------
public class UIScreen : EX2D_GUIController
{
	public const string	OPEN_ANIM = "Open";		// 開くアニメーション名

	public bool		ResultScreen;				// シェアにリザルトの文面を使う

	public void Open()
	{
		Open( OPEN_ANIM );
	}

	protected override void PlayOpenAnimation( string animationName )
	{
		base.PlayOpenAnimation( animationName );
		if( animation == null || !animation.Play( animationName ) )
		{
			OnOpened();
		}
	}

	protected override void OnUpdateMain()
	{
		// Checked on each update until playback ends, and then OnOpened finishes the opening.
		if( GetState() == State.Opening && !animation.isPlaying )
		{
			OnOpened();
		}
	}

	public override void OnButtonPressed( EX2D_Button button )
	{
		GameControllerBase gc = GameControllerBase.BaseInstance;
		switch( button.name )
		{
		case "Start":		Close( "None" ); gc.RequestGameStart();		break;
		case "Resume":
		case "ButtonBack":	Close( "None" ); gc.RequestClosePauseMenu();	break;
		case "Retry":		Close( "None" ); gc.RequestRetry();			break;
		case "Title":		Close( "None" ); gc.RequestTitle();			break;
		case "Twitter":		gc.RequestTwitter( ResultScreen );			break;
		case "Line":		gc.RequestLine( ResultScreen );				break;
		case "GooglePlus":	gc.RequestGooglePlus( ResultScreen );		break;
		case "Facebook":	gc.RequestFacebook( ResultScreen );			break;
		case "Ranking":		gc.RequestRanking();						break;
		}
	}
}
