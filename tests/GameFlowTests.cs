/*
 * Four xUnit tests drive a game session through Play, which is built from preference text in the
 * tab-separated key and value lines that PlayerPrefs saves and is stepped with text commands such
 * as "frames 30", "tap 240 300" and "hold 360 400" and with Until checks. Together they follow a
 * run from the title through the countdown, steering, passing the best distance, coins and
 * invincibility, to the crush that ends it. Assertions read the scene through GameObject.Find,
 * FindChild, Play.Sound and Session.Status, whose entries take the form path="value".
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameFlowTests
{
	[Fact]
	public void StartCountsDownOpensTheGateAndPlays()
	{
		// A saved best of 120 is what the countdown screen is expected to show in its Frame/Count
		// text.
		using (Play play = new Play("9999_highScoreDistance\t120\n"))
		{
			Assert.Contains("screens: Title", play.Run("frames 30"));
			play.Run("tap 240 300");
			List<string> shown = new List<string>();
			string best = null;
			// The check is called repeatedly, so it records each countdown sprite only the first
			// time it appears, and shown keeps the order in which they appeared for the assertion
			// below.
			play.Until(() =>
			{
				string status = play.Session.Status();
				foreach (string count in new string[] { "3", "2", "1", "Go" })
				{
					if (status.Contains("Sprite=\"" + count + "\"") && !shown.Contains(count)) shown.Add(count);
				}
				if (status.Contains("Frame/Count=\"120\"")) best = "120";
				return play.State == GameController.STATE.START || play.State == GameController.STATE.PLAYING;
			});
			Assert.Equal(new string[] { "3", "2", "1", "Go" }, shown);
			Assert.Equal("120", best);
			Transform gate = GameController.GateObject.transform;
			Assert.True(gate.FindChild("gate01").gameObject.activeSelf && gate.FindChild("gate02").animation.isPlaying);
			play.Run("frames 2");
			Assert.Equal(GameController.STATE.PLAYING, play.State);
			Assert.Equal("GAME", Play.Sound("BGM_00").clip.name);
			Assert.True(Play.Sound("BGM_00").isPlaying);
			Assert.True(Play.Sound("MOVE").isPlaying && Play.Sound("MOVE").loop);
		}
	}

	[Fact]
	public void RunSteersSpeedsUpStreamsMapsAndPassesTheBest()
	{
		// A best of 50 is low enough for the run to pass it, which should raise BestScoreUpdate,
		// show the marker and play HIGH_SCORE.
		using (Play play = new Play("9999_highScoreDistance\t50\n"))
		{
			play.StartRun();
			Player player = play.Game.GetPlayer;
			// Holding at x=360 should bring the runner to x=120 within 30 frames. The later hold
			// at 240 is at the middle of the default 480-pixel screen.
			play.Run("hold 360 400");
			play.Run("frames 30");
			Assert.Equal(120.0f, player.transform.position.x);
			play.Run("hold 240 400");
			play.Until(() => play.Game.BestScoreUpdate);
			Assert.True(player.GetDistance() > 50 && GameObject.Find("Game/GameUI/BestScoreUpdate") != null);
			Assert.NotNull(Play.Sound("HIGH_SCORE"));
			Assert.Contains("Frame/Count=\"" + (int)player.GetDistance() + "\"", play.Session.Status());

			play.Until(() => player.GetDistance() >= 100);
			play.Run("frames 2");
			Assert.True(play.Game.GetConcentration().activeSelf);

			// Once map 0 has become the previous map, its blocks should be gone, while the current
			// map is active and filled and the next map is a different one.
			play.Until(() => play.Game.m_PrevMapNo == 0);
			Transform stage = play.Game.GetStageRoot().transform;
			Assert.Equal(0, stage.FindChild("MapDataList_00").GetComponent<MapBase>().GetBlockDataNum());
			MapBase now = stage.FindChild("MapDataList_" + play.Game.m_NowMapNo.ToString("D2")).GetComponent<MapBase>();
			Assert.True(now.gameObject.activeSelf && now.GetBlockDataNum() > 0);
			Assert.NotEqual(play.Game.m_NowMapNo, play.Game.m_NextMapNo);
			Assert.True(play.Game.BackGround00_1.gameObject.activeSelf || play.Game.BackGround00_2.gameObject.activeSelf);
		}
	}

	[Fact]
	public void CoinsCountAndAHundredMakeTheRunnerInvincible()
	{
		using (Play play = new Play())
		{
			play.StartRun();
			Player player = play.Game.GetPlayer;
			play.Until(() => play.Game.GetCoin == 1);
			Assert.NotNull(Play.Sound("COIN_GET"));
			Assert.True(GameObject.Find("Game/EffectCoinGet(Clone)").GetComponent<ParticleEmitter>().particleCount > 0);

			// With 99 coins the next coin makes 100, which should start invincibility and reset
			// the count to 0 by the following frame.
			play.Game.GetCoin = 99;
			play.Until(() => player.IsUltimate());
			play.Run("frames 1");
			Assert.Equal(0, play.Game.GetCoin);
			Assert.True(player.transform.FindChild("MutekiEffect").gameObject.activeSelf);
			float y = player.transform.position.y;
			play.Run("frames 1");
			// While invincible the runner should climb UltimateSpeed/60 each frame, checked to two
			// decimal places. For example, an UltimateSpeed of 30 gives a step of 0.5.
			Assert.Equal(player.UltimateSpeed / 60.0f, player.transform.position.y - y, 2);

			// A crush tile under the runner does not stop it.
			GameObject crush = Object.Instantiate(Resources.Load("Prefabs/Map/Maptip/Maptip_01", typeof(GameObject))) as GameObject;
			crush.GetComponent<MaptipBase>().SetUse(true);
			crush.transform.position = player.transform.position;
			play.Run("frames 2");
			Assert.Equal(Player.STATE.PLAYING, player.GetCurrentStateNo());

			bool blinked = false;
			play.Until(() =>
			{
				blinked |= !player.renderer.enabled;
				return !player.IsUltimate();
			});
			Assert.True(blinked && player.renderer.enabled);
			// Coins passed while invincible are collected.
			Assert.True(play.Game.GetCoin > 0);
			Assert.False(player.transform.FindChild("MutekiEffect").gameObject.activeSelf);
		}
	}

	[Fact]
	public void CrushEndsTheRunWithTheResultAndSavesTheBest()
	{
		// Standard output is redirected so the lines with a "native:" prefix can be checked after
		// the session is disposed. The finally block restores the console even when an assertion
		// throws.
		StringWriter native = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(native);
		string prefs;
		int distance;
		try
		{
			// A result count of 1 should become 2 after this run, and the review request and
			// reviewFlag are expected with it.
			using (Play play = new Play("9999_resultCount\t1\n"))
			{
				play.StartRun();
				Player player = play.Game.GetPlayer;
				play.Until(() => player.GetCurrentStateNo() == Player.STATE.FALL_DEAD);
				Assert.NotNull(player.transform.FindChild("CrushSmoke(Clone)"));
				Assert.NotNull(Play.Sound("GAME_OVER"));
				float fall = Time.time;
				play.Until(() => player.IsDead());
				// From the fall to death should take two seconds of game time, with 0.05 allowed
				// either way.
				Assert.InRange(Time.time - fall, 1.95f, 2.05f);
				play.Until(() => play.State == GameController.STATE.RESULT);

				distance = (int)player.GetDistance();
				string status = play.Session.Status();
				Assert.Contains("Result/Distance=\"" + distance + "m\"", status);
				Assert.Contains("Result/Class=\"" + play.Game.GetClassList(distance) + "\"", status);
				Assert.Contains("best=" + distance, status);
				Assert.NotNull(GameObject.Find("App/UI/Result/NewRecord"));
				prefs = File.ReadAllText(play.PrefsPath);
			}
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.Contains("9999_highScoreDistance\t" + distance, prefs);
		Assert.Contains("9999_localHighScore\t" + distance, prefs);
		Assert.Contains("9999_resultCount\t2", prefs);
		Assert.Contains("native: TrackPageView /D/" + distance, native.ToString());
		// Splitting on the marker gives two pieces only when it occurs exactly once, so the review
		// is requested a single time.
		Assert.Equal(2, native.ToString().Split("native: goReview").Length);
		Assert.Contains("9999_reviewFlag\t1", prefs);
		// A new session built from the saved text should show the new best on its first frame,
		// which checks that the saved file reads back.
		using (Play again = new Play(prefs))
		{
			Assert.Contains("best=" + distance, again.Run("frames 1"));
		}
	}
}
