using UnityEngine;
using System.Collections;

//-----------------------------------------------------
/// <summary>
/// ゲームコントローラ基本
/// 画面のボタンからの要求を受け、フェードアウト・フェードインを挟んで派生側のフックを呼ぶ
/// </summary>
//-----------------------------------------------------
public class GameControllerBase : MonoBehaviour
{
	// Facebook に渡す情報
	//
	[System.Serializable]
	public class FacebookInfo
	{
		public string Description = string.Empty;	// 本文
		public string LinkName = string.Empty;		// リンク名
		public string LinkURL = string.Empty;		// リンク先
	}

	public static GameControllerBase BaseInstance = null;

	public FacebookInfo Facebook = new FacebookInfo();

	// ランキング画面の自分の記録
	//
	public string RankingHighScore = string.Empty;

	// フェードアウト・フェードインそれぞれの時間
	//
	public float FadeTime = 0.5f;

	protected string m_TwitterMessage = string.Empty;
	protected string m_LineMessage = string.Empty;
	protected string m_GooglePlusMessage = string.Empty;

	//=================================================
	// 派生側のフック

	protected virtual void OnCompleteGameStartFadeOut() {}
	protected virtual void OnCompleteGameStartFadeIn() {}
	protected virtual void OnRequestRetryFadeStart() {}
	protected virtual void OnCompleteRetryFadeOut() {}
	protected virtual void OnCompleteRetryFadeIn() {}
	protected virtual void OnRequestTitleFadeStart() {}
	protected virtual void OnCompleteTitleFadeOut() {}
	protected virtual void OnRequestClosePauseMenu() {}
	protected virtual int OnRequestEncordRankingSendData() { return 0; }
	protected virtual string OnRequestDecordRankingRecieveData(int data) { return string.Empty + data; }
	protected virtual void OnRequestCreateTwitterMessage() {}
	protected virtual void OnRequestCreateResultTwitterMessage() {}
	protected virtual void OnRequestCreateLineMessage() {}
	protected virtual void OnRequestCreateResultLineMessage() {}
	protected virtual void OnRequestCreateGooglePlusMessage() {}
	protected virtual void OnRequestCreateResultGooglePlusMessage() {}
	protected virtual void OnRequestCreateFacebookInfo() {}
	protected virtual void OnRequestCreateResultFacebookInfo() {}
	protected virtual void OnRequestCreateMyHighScore() {}

	//=================================================
	// 画面からの要求

	// ゲーム開始（広告を止めて フェードアウト → フェードイン）
	//
	public void RequestGameStart()
	{
		Native.enableAds(false);
		StartCoroutine(Fade(OnCompleteGameStartFadeOut, OnCompleteGameStartFadeIn));
	}

	// リトライ（開始 → フェードアウト → フェードイン）
	//
	public void RequestRetry()
	{
		OnRequestRetryFadeStart();
		StartCoroutine(Fade(OnCompleteRetryFadeOut, OnCompleteRetryFadeIn));
	}

	// タイトルへ（開始 → フェードアウト → タイトル画面）
	//
	public void RequestTitle()
	{
		OnRequestTitleFadeStart();
		StartCoroutine(Fade(OnCompleteTitleFadeOut, App.UI.Title.Open));
	}

	// ポーズメニューを閉じる
	//
	public void RequestClosePauseMenu()
	{
		OnRequestClosePauseMenu();
	}

	// Twitter（result ならリザルトの文面）
	//
	public void RequestTwitter(bool result)
	{
		if(result) OnRequestCreateResultTwitterMessage();
		else OnRequestCreateTwitterMessage();
		Native.ShareTwitter(m_TwitterMessage);
	}

	// LINE
	//
	public void RequestLine(bool result)
	{
		if(result) OnRequestCreateResultLineMessage();
		else OnRequestCreateLineMessage();
		Native.ShareLine(m_LineMessage);
	}

	// Google+
	//
	public void RequestGooglePlus(bool result)
	{
		if(result) OnRequestCreateResultGooglePlusMessage();
		else OnRequestCreateGooglePlusMessage();
		Native.ShareGooglePlus(m_GooglePlusMessage);
	}

	// Facebook
	//
	public void RequestFacebook(bool result)
	{
		if(result) OnRequestCreateResultFacebookInfo();
		else OnRequestCreateFacebookInfo();
		Native.ShareFacebook(Facebook.LinkName, Facebook.LinkURL, Facebook.Description);
	}

	// ランキング（送信して、自分の記録と受け取った記録を表示）
	//
	public void RequestRanking()
	{
		App.Ranking.IsSendSuccess = App.Ranking.Send(OnRequestEncordRankingSendData());

		OnRequestCreateMyHighScore();
		string text = RankingHighScore;
		foreach(int data in App.Ranking.GetBoard())
		{
			text += "\n" + OnRequestDecordRankingRecieveData(data);
		}
		App.UI.ShowRanking(text);
	}

	// フェードアウトを待って fadeOut、フェードインを待って fadeIn を呼ぶ
	//
	private IEnumerator Fade(System.Action fadeOut, System.Action fadeIn)
	{
		for(float time = 0.0f; time < FadeTime; time += Time.deltaTime)
		{
			yield return null;
		}
		fadeOut();
		for(float time = 0.0f; time < FadeTime; time += Time.deltaTime)
		{
			yield return null;
		}
		fadeIn();
	}
}
