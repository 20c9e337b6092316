/*
 * Tests button taps, the back key and message labels by driving a Play session with text commands
 * and checking what it prints or changes in the scene. Output swaps the console writer for a
 * StringWriter while an action runs, so device calls on standard output or logged errors on
 * standard error can be asserted. The console and scene are shared static state, so these tests
 * rely on running one at a time.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GuiTests
{
	/// <summary>
	/// The error flag picks standard error instead of standard output. The old writer is put back
	/// in finally, so an assertion that fails inside the action does not leave the console
	/// redirected for later tests.
	/// </summary>
	static string Output(System.Action act, bool error = false)
	{
		StringWriter output = new StringWriter();
		TextWriter console = error ? System.Console.Error : System.Console.Out;
		if (error) System.Console.SetError(output); else System.Console.SetOut(output);
		try { act(); } finally { if (error) System.Console.SetError(console); else System.Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void TapFiresOnlyWhenItStartsAndEndsOnTheSameEnabledButton()
	{
		using (Play play = new Play())
		{
			// No frames have run yet, so this tap on the first share button's point must print
			// nothing.
			Assert.Equal("", Output(() => play.Run("tap 80 150")));
			play.Run("frames 30");
			Transform twitter = GameObject.Find("App/UI/Title/Twitter").transform;
			// Pressing scales the button to 1.05. Sliding to the next button's point and releasing
			// there must print nothing and restore scale 1.0, because a tap fires only when the
			// press and the release land on the same button.
			string moved = Output(() =>
			{
				play.Run("hold 80 150");
				Assert.Equal(1.05f, twitter.localScale.x);
				play.Run("hold 190 150");
				play.Run("release");
			});
			Assert.Equal("", moved);
			Assert.Equal(1.0f, twitter.localScale.x);

			// With the first button disabled, its tap prints nothing, while the button beside it
			// still hands its text to the device.
			twitter.GetComponent<EX2D_Button>().ButtonEnable = false;
			Assert.Equal("", Output(() => play.Run("tap 80 150")));
			Assert.StartsWith("native: ShareLine", Output(() => play.Run("tap 190 150")));
		}
	}

	[Fact]
	public void BackKeyWorksOnlyOnAnOpenedScreen()
	{
		using (Play play = new Play())
		{
			play.Run("frames 30");
			play.Run("back");
			Assert.Contains("screens: Title", play.Run("frames 1"));
			play.StartRun();
			// Back pressed right after the menu tap, before the pause screen has had frames to
			// open, leaves the game in PAUSE. After 30 frames the same key resumes play and closes
			// the pause screen.
			play.Run("tap 440 760");
			play.Run("back");
			play.Run("frames 2");
			Assert.Equal(GameController.STATE.PAUSE, play.State);
			play.Run("frames 30");
			play.Run("back");
			play.Run("frames 2");
			Assert.Equal(GameController.STATE.PLAYING, play.State);
			Assert.DoesNotContain("screens: Pause", play.Session.Status());
		}
	}

	[Fact]
	public void LabelShowsItsMessageAndKeepsItsTextForAnUnknownId()
	{
		using (Play play = new Play())
		{
			Assert.Contains("Title/TitleLabel=\"Climb Runner\"", play.Run("frames 30"));
			GameObject label = new GameObject("Unknown");
			label.transform.parent = GameObject.Find("App/UI/Title").transform;
			label.AddComponent<exSpriteFont>().text = "keep";
			ExMessageHelper helper = label.AddComponent<ExMessageHelper>();
			// The message id field is private, so reflection sets it. An id with no message must
			// be logged to standard error, and the label keeps the text it already had.
			typeof(ExMessageHelper).GetField("m_Mesage_ID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(helper, "NO_SUCH_MESSAGE");
			string log = Output(() => play.Run("frames 5"), true);
			Assert.Contains("NO_SUCH_MESSAGE", log);
			Assert.Equal("keep", label.GetComponent<exSpriteFont>().text);
		}
	}
}
