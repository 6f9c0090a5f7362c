using System;

/// <summary>
/// The start: builds the two scenes, reads one command a line from standard input, and prints
/// the screen after each. Prefs live in playerprefs.txt in the working directory.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var player = new Player("playerprefs.txt");
		Console.WriteLine(player.Screen());

		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0)
				continue;
			string error = player.Run(line);
			Console.WriteLine(error ?? player.Screen());
		}
	}
}
