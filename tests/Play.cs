using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the app for each test, with its own prefs file, as the example runs it.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string m_prefs = Path.GetTempFileName();
	readonly TextWriter m_console = Console.Out;
	protected readonly StringWriter Output = new StringWriter();
	protected Player Player;

	protected Play()
	{
		Console.SetOut(Output);
		Restart();
	}

	public void Dispose()
	{
		Console.SetOut(m_console);
		File.Delete(m_prefs);
		Supersonic.Agent.OfferwallAvailable = true;
	}

	/// <summary>The app starts again on the same prefs, as a new run of the program.</summary>
	protected void Restart()
	{
		typeof(HomeManager).GetField("hasLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Player = new Player(m_prefs);
	}

	/// <summary>Runs the commands as typed, each one right; returns the screen.</summary>
	protected string Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Null(Player.Run(command));
		return Player.Screen();
	}

	protected string StartRound(string button = "OnClickEasy") { return Run("press OnClickMenu", "press " + button); }

	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	protected static T Find<T>(string name) where T : class
	{
		return Host.Objects.First(o => o.name == name).GetComponent<T>();
	}

	/// <summary>The board's character for the cell, as the screen prints it.</summary>
	protected char Cell(int x, int y)
	{
		string[] lines = Player.Screen().TrimEnd('\n').Split('\n');
		return lines[lines.Length - 1 - y][x];
	}

	protected static MineMapData Map { get { return MineMapData.Instance; } }

	protected static string Mine { get { return Map.BombIndexX[0] + " " + Map.BombIndexY[0]; } }

	/// <summary>The closed cells without a mine.</summary>
	protected static IEnumerable<(int x, int y)> SafeClosed()
	{
		for (int y = 0; y < Map.MapSizeY; ++y)
			for (int x = 0; x < Map.MapSizeX; ++x)
				if (Map.MapOpen[y][x] == MAP_OPEN.CLOSE && !Enumerable.Range(0, Map.MineCount).Any(i => Map.BombIndexX[i] == x && Map.BombIndexY[i] == y))
					yield return (x, y);
	}

	/// <summary>A 7x7 round, started from the menu if needed: opens the middle, then taps a mine.</summary>
	protected string Lose()
	{
		if (Host.SceneName == "Menu")
			StartRound();
		Run("tap 3 3");
		return Run("tap " + Mine);
	}
}
