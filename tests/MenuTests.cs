/*
 * Tests the pause, retry, title, share, ranking and quit flows by tapping fixed screen points and
 * waiting for game states. Native captures standard output, where device calls appear as "native:"
 * lines. ToResult carries a run from the title to the result screen so that result-screen taps can
 * be tried.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// Buttons at screen points (see example/RunnerScene.cs)
	const string MENU = "tap 440 760", RESUME = "tap 240 500", PAUSE_RETRY = "tap 240 400", PAUSE_TITLE = "tap 240 300";
	const string RESULT_RETRY = "tap 140 250", RESULT_TITLE = "tap 340 250", RANKING = "tap 240 60";

	static string Native(System.Action act)
	{
		StringWriter output = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { act(); } finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// Runs frames with no input until the game reaches RESULT. The extra 30 frames let the result
	/// screen open before it is tapped.
	/// </summary>
	static void ToResult(Play play)
	{
		play.StartRun();
		play.Until(() => play.State == GameController.STATE.RESULT);
		play.Run("frames 30");
	}

	[Fact]
	public void BackKeyAndMenuButtonPauseAndResume()
	{
		using (Play play = new Play())
		{
			play.StartRun();
			Player player = play.Game.GetPlayer;
			Assert.Contains("screens: Pause", play.Run("back"));
			Assert.NotNull(Play.Sound("OK"));
			play.Run("frames 30");
			// The height is read once the pause screen is up. Ten more frames must leave it
			// unchanged, showing the player does not move while paused.
			float y = player.transform.position.y;
			Assert.Equal(GameController.STATE.PAUSE, play.State);
			// The music and movement sounds stop while paused and must both be playing again after
			// back resumes.
			Assert.False(Play.Sound("BGM_00").isPlaying || Play.Sound("MOVE").isPlaying);
			play.Run("frames 10");
			Assert.Equal(y, player.transform.position.y);

			play.Run("back");
			play.Run("frames 2");
			Assert.Equal(GameController.STATE.PLAYING, play.State);
			Assert.True(Play.Sound("BGM_00").isPlaying && Play.Sound("MOVE").isPlaying);

			play.Run(MENU);
			play.Run("frames 30");
			play.Run(RESUME);
			play.Run("frames 1");
			Assert.Equal(GameController.STATE.PLAYING, play.State);

			// Once the player is in FALL_DEAD, back must no longer pause the game.
			play.Until(() => player.GetCurrentStateNo() == Player.STATE.FALL_DEAD);
			play.Run("back");
			Assert.NotEqual(GameController.STATE.PAUSE, play.State);
		}
	}

	[Fact]
	public void PauseMenuRetriesOrGoesToTheTitle()
	{
		using (Play play = new Play())
		{
			play.StartRun();
			play.Run("back");
			play.Run("frames 30");
			play.Run(PAUSE_RETRY);
			play.Until(() => play.State == GameController.STATE.READY);
			// Retry from pause restarts the run, so the distance is back to 0 by READY.
			Assert.Equal(0, (int)play.Game.GetPlayer.GetDistance());
			play.Until(() => play.State == GameController.STATE.PLAYING);

			play.Run("back");
			play.Run("frames 30");
			string native = Native(() =>
			{
				play.Run(PAUSE_TITLE);
				play.Until(() => play.State == GameController.STATE.WAIT);
			});
			// Leaving for the title turns ads on through a device call, and the pause flag is
			// cleared afterward.
			Assert.Contains("native: enableAds True", native);
			play.Run("frames 60");
			Assert.Contains("screens: Title", play.Session.Status());
			Assert.False(GameController.CheckPause());
		}
	}

	[Fact]
	public void ResultRetriesOrGoesToTheTitleAndClearsTheSentScore()
	{
		using (Play play = new Play())
		{
			ToResult(play);
			play.Run(RESULT_RETRY);
			play.Until(() => play.State == GameController.STATE.READY);
			// After a retry from the result screen, READY shows the countdown sprite "3".
			play.Until(() => play.Session.Status().Contains("Three/Sprite=\"3\""));

			play.Until(() => play.State == GameController.STATE.RESULT);
			play.Run("frames 30");
			play.Run(RANKING);
			Assert.True(App.Ranking.IsSendSuccess);
			play.Run(RESULT_TITLE);
			play.Until(() => play.State == GameController.STATE.WAIT);
			play.Run("frames 60");
			Assert.Contains("screens: Title", play.Session.Status());
			// Going back to the title resets the local high score to 0 both in memory and in the
			// preferences file.
			Assert.Equal(0, CustomSaveData.save_field.localHighScore);
			Assert.Contains("9999_localHighScore\t0", File.ReadAllText(play.PrefsPath));
		}
	}

	[Fact]
	public void ShareButtonsHandTheirTextsToTheDevice()
	{
		using (Play play = new Play())
		{
			play.Run("frames 30");
			string title = Native(() =>
			{
				foreach (string x in new string[] { "80", "190", "300", "410" }) play.Run("tap " + x + " 150");
			});
			Assert.Contains("native: ShareTwitter How high can you climb? https://play.example/runner\\n#ClimbRunner", title);
			Assert.Contains("native: ShareLine How high can you climb? https://play.example/runner", title);
			Assert.Contains("native: ShareGooglePlus How high can you climb? https://play.example/runner", title);
			Assert.Contains("native: ShareFacebook Climb Runner | https://play.example/runner | How high can you climb?", title);

			ToResult(play);
			// Builds the score and class text that the result-screen share texts are expected to
			// contain.
			string score = play.Game.Score + "m! My class: " + play.Game.GetClassList(play.Game.Score) + "! ";
			string result = Native(() =>
			{
				foreach (string x in new string[] { "80", "190", "300", "410" }) play.Run("tap " + x + " 150");
			});
			Assert.Contains("native: ShareTwitter I climbed " + score + "https://play.example/runner\\n#ClimbRunner", result);
			Assert.Contains("native: ShareLine I climbed " + score + "https://play.example/runner", result);
			Assert.Contains("native: ShareGooglePlus I climbed " + score + "https://play.example/runner", result);
			Assert.Contains("native: ShareFacebook Climb Runner | https://play.example/runner | I climbed " + score, result);
		}
	}

	[Fact]
	public void RankingSendsTheLocalHighScoreAndShowsTheBoard()
	{
		using (Play play = new Play())
		{
			play.Run("frames 30");
			play.Run(RANKING);
			// From the title, the ranking button reports no successful send and the board shows
			// 0m.
			Assert.False(App.Ranking.IsSendSuccess);
			Assert.Contains("Title/RankingBoard=\"0m\"", play.Session.Status());

			ToResult(play);
			int distance = play.Game.Score;
			play.Run(RANKING);
			Assert.True(App.Ranking.IsSendSuccess);
			// After a run, the send succeeds and the board shows the run's distance twice.
			Assert.Contains("Result/RankingBoard=\"" + distance + "m | " + distance + "m\"", play.Session.Status());
		}
	}

	[Fact]
	public void QuitSendsThePlayCountAndRankingFlag()
	{
		using (Play play = new Play())
		{
			ToResult(play);
			// Quit goes through the session's reader loop and reports a play count of 1 and a
			// ranking flag of False as page views.
			string native = Native(() => play.Session.Run(new StringReader("quit\n"), new StringWriter()));
			Assert.Contains("native: TrackPageView /G/1", native);
			Assert.Contains("native: TrackPageView /R/False", native);
		}
	}
}
