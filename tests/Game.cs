// Starts the game as the example does, on a fresh data folder, and drives it with the host's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	/// <summary>
	/// Each game gets its own new temp folder unless one is passed in, so saved preferences from
	/// other tests cannot leak in.
	/// </summary>
	public readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly Commands commands;

	public Game(string dataFolder = null)
	{
		if (dataFolder != null) folder = dataFolder;
		// Console output is captured from here on so that tests can search the log; Dispose puts
		// the previous writer back.
		Console.SetOut(output);
		Host.Reset(folder);
		Scenes.Register();
		Host.LoadScene(0);
		commands = new Commands(output);
		// Six seconds of game time run before the constructor returns, so every test starts from a
		// game that has already settled.
		Run("wait 6");
	}

	public Game Run(params string[] lines)
	{
		foreach (var line in lines) commands.Run(line);
		return this;
	}

	public string Show(string path)
	{
		// Only the text written after this mark is returned, so the result holds just this show
		// command's output and not the earlier log.
		var mark = output.ToString().Length;
		Run("show " + path);
		return output.ToString().Substring(mark);
	}

	public string Log { get { return output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
