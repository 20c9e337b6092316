using System;

//---------------------------------------------------------------
/// <summary>
/// The console host: the runner game, or with "inventory" the inventory scene. Commands come one
/// a line on standard input.
/// </summary>
//---------------------------------------------------------------
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "inventory")
		{
			InventoryExample.Run(Console.In, Console.Out);
			return 0;
		}
		RunnerSession session = new RunnerSession(System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		session.Run(Console.In, Console.Out);
		return 0;
	}
}
