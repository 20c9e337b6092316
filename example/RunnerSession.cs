using System.IO;
using System.Text;
using UnityEngine;

//---------------------------------------------------------------
/// <summary>
/// Runs the game's scene on typed commands, frames of 1/60 s on a 480 x 800 screen, and prints
/// one status line after each. The engine's Random is seeded, so a session repeats.
/// </summary>
//---------------------------------------------------------------
public class RunnerSession
{
	public const float FRAME_TIME = 1.0f / 60.0f;

	public RunnerSession(string prefsPath, int seed = 1)
	{
		EngineHost.Reset();
		PlayerPrefs.FilePath = prefsPath;
		UnityEngine.Random.seed = seed;
		RunnerScene.Build();
	}

	/// <summary>
	/// Reads commands until "quit" or the end of input; then the quit message goes to every script.
	/// </summary>
	public void Run(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length > 0)
			{
				output.WriteLine(Execute(line.Trim()));
			}
		}
		EngineHost.Broadcast("OnApplicationQuit");
	}

	/// <summary>
	/// Runs one command and returns the status line, or an error line.
	/// </summary>
	public string Execute(string command)
	{
		string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		int a = 0, b = 0;
		bool numbers = words.Length == 3 && int.TryParse(words[1], out a) && int.TryParse(words[2], out b);
		if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out a))
		{
			Frames(a);
		}
		else if (words[0] == "tap" && numbers)
		{
			EngineHost.Touch(new Vector2(a, b));
			Frames(1);
			EngineHost.Release();
			Frames(1);
		}
		else if (words[0] == "hold" && numbers)
		{
			EngineHost.Touch(new Vector2(a, b));
			Frames(1);
		}
		else if (command == "release")
		{
			EngineHost.Release();
			Frames(1);
		}
		else if (command == "back")
		{
			EngineHost.KeyUp(KeyCode.Escape);
			Frames(1);
		}
		else
		{
			return "error: unknown command '" + command + "'";
		}
		return Status();
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame(FRAME_TIME);
		}
	}

	/// <summary>
	/// Frame, states, distance, coins, saved best, the visible labels and the open screens.
	/// </summary>
	public string Status()
	{
		GameController game = GameController.Instance;
		StringBuilder line = new StringBuilder();
		line.Append("frame=" + Time.frameCount + " game=" + game.GetCurrentStateNo() + " player=" + game.GetPlayer.GetCurrentStateNo());
		line.Append(" distance=" + (int)game.GetPlayer.GetDistance() + " coins=" + game.GetCoin + " best=" + CustomSaveData.save_field.highScoreDistance);
		line.Append(" labels:");
		foreach (Object font in Object.FindObjectsOfType(typeof(exSpriteFont)))
		{
			string text = ((exSpriteFont)font).text.Replace("\n", " | ");
			line.Append(" " + ((exSpriteFont)font).transform.parent.name + "/" + font.name + "=\"" + text + "\"");
		}
		line.Append(" screens:");
		foreach (Object screen in Object.FindObjectsOfType(typeof(UIScreen)))
		{
			line.Append(" " + screen.name);
		}
		return line.ToString();
	}
}
