// Starts the game: PlayerPrefs in a data folder (the first argument, else GAME_DATA, else a folder
// under the user's data folder), the splash scene, then the typed commands until quit or the end
// of input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA");
		if (string.IsNullOrEmpty(folder))
			folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooter");
		Host.Reset(folder);
		Scenes.Register();
		Host.LoadScene(0);

		var commands = new Commands();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try
			{
				if (!commands.Run(line)) break;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
		Host.Save();
	}
}
