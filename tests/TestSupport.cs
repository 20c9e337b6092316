using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//---------------------------------------------------------------
/// <summary>
/// A game session of the example's scene with its own saved-preferences file.
/// </summary>
//---------------------------------------------------------------
public sealed class Play : IDisposable
{
	public readonly string PrefsPath = Path.GetTempFileName();
	public readonly RunnerSession Session;

	public Play(string prefs = "", int seed = 1)
	{
		File.WriteAllText(PrefsPath, prefs);
		GameController.Pause = false;
		GameController.GoMenuFlag = false;
		GameController.GateObject = null;
		Session = new RunnerSession(PrefsPath, seed);
	}

	public GameController Game { get { return GameController.Instance; } }
	public GameController.STATE State { get { return Game.GetCurrentStateNo(); } }

	public string Run(string command)
	{
		return Session.Execute(command);
	}

	/// <summary>
	/// Runs frames until the condition holds; fails after maxFrames.
	/// </summary>
	public void Until(Func<bool> condition, int maxFrames = 6000)
	{
		for (int i = 0; i < maxFrames && !condition(); i++)
		{
			Session.Frames(1);
		}
		Assert.True(condition(), "condition not reached: " + Session.Status());
	}

	/// <summary>
	/// From the title to PLAYING through the Start button.
	/// </summary>
	public void StartRun()
	{
		Run("frames 30");
		Run("tap 240 300");
		Until(() => State == GameController.STATE.PLAYING);
	}

	public static AudioSource Sound(string name)
	{
		GameObject go = GameObject.Find("App/Sound/" + name);
		return (go != null) ? go.GetComponent<AudioSource>() : null;
	}

	public void Dispose()
	{
		File.Delete(PrefsPath);
	}
}
