// The host that plays Unity's part: starts the game at the splash screen (or the scene named) and plays it from standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		// The same input plays the same game.
		UnityEngine.Random.InitState(1);
		// WEB_CHECK points the game's web check at a server on this machine.
		string webCheck = Environment.GetEnvironmentVariable("WEB_CHECK");
		if (!string.IsNullOrEmpty(webCheck))
		{
			UnityEngine.WWW.redirectTo = new Uri(webCheck);
		}
		Host host;
		try
		{
			host = Host.Start(args.Length > 0 ? args[0] : "Splash");
		}
		catch (ArgumentException e)
		{
			Console.Error.WriteLine(e.Message + " (the scenes: Splash, Start_Menu, Level_1, Level_2, Level_3)");
			return;
		}
		Console.WriteLine(host.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.Execute(line);
		}
	}
}
