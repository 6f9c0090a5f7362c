using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part for one run: starts the scenes, turns typed commands into button
/// presses, touches, keys and passing time, and prints what the screen shows.
/// </summary>
public class Player
{
	const float FRAME = 1f / 60f;

	/// <summary>
	/// Starts the app on the menu, with its prefs in prefsPath, and runs its first frame.
	/// </summary>
	public Player(string prefsPath)
	{
		PlayerPrefs.FilePath = prefsPath;
		Scenes.Register();
		Host.Start();
		Host.Step(FRAME);
	}

	#region Commands
	/// <summary>
	/// Runs one command, then lets one second pass (S seconds for wait). A wrong command changes
	/// nothing and returns the line that says so; otherwise null.
	/// </summary>
	public string Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a = 0f, b = 0f;
		bool numbers = words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
		               && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
		switch (words.Length == 0 ? "" : words[0])
		{
		case "press":
			if (words.Length != 2 || Host.Send(words[1]) == 0)
				return "no script of the " + Host.SceneName + " scene has a button " + (words.Length > 1 ? words[1] : "");
			break;
		case "tap":
			if (!numbers)
				return "tap takes a column and a row";
			string error = Tap((int)a, (int)b);
			if (error != null)
				return error;
			break;
		case "drag":
			if (!numbers)
				return "drag takes two distances in pixels";
			Drag(a, b);
			break;
		case "back":
			Host.PressKey(KeyCode.Escape);
			break;
		case "wait":
			float seconds;
			if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
				return "wait takes a number of seconds";
			Pass(seconds);
			return null;
		case "pause":
		case "resume":
			Host.Pause(words[0] == "pause");
			break;
		default:
			return "unknown command: " + command.Trim();
		}
		Pass(1f);
		return null;
	}

	/// <summary>
	/// Lets game time pass in frames of 1/60 s.
	/// </summary>
	public void Pass(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FRAME); i > 0; --i)
			Host.Step(FRAME);
	}

	/// <summary>
	/// A finger press and lift, one frame each, where the camera shows the cell; null, or the line
	/// that says why not.
	/// </summary>
	public string Tap(int x, int y)
	{
		GameObject cell = null;
		foreach (GameObject obj in Host.Objects)
		{
			var block = obj.GetComponent<MapBlockData>();
			if (block != null && block.m_indexX == x && block.m_indexY == y)
				cell = obj;
		}
		if (cell == null)
			return "no cell " + x + " " + y + " on the board";

		Vector3 point = Camera.main.WorldToScreenPoint(cell.transform.position);
		if (point.x < 0f || point.x > UnityEngine.Screen.width || point.y < 0f || point.y > UnityEngine.Screen.height)
			return "cell " + x + " " + y + " is off the screen";
		Host.SetMouse(point, true);
		Host.Step(FRAME);
		Host.SetMouse(point, false);
		Host.Step(FRAME);
		return null;
	}

	/// <summary>
	/// Press at the middle of the screen, move by dx, dy pixels over five frames, lift.
	/// </summary>
	void Drag(float dx, float dy)
	{
		var start = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f);
		for (int i = 0; i <= 5; ++i)
		{
			Host.SetMouse(start + new Vector3(dx, dy, 0f) * (i / 5f), true);
			Host.Step(FRAME);
		}
		Host.SetMouse(start + new Vector3(dx, dy, 0f), false);
		Host.Step(FRAME);
	}
	#endregion

	#region Screen
	/// <summary>
	/// The scene's name, every shown label, sprite and container, each container followed by its
	/// contents, then the board, top row first.
	/// </summary>
	public string Screen()
	{
		var text = new StringBuilder(Host.SceneName).Append('\n');
		var board = new Dictionary<Vector2, char>();
		foreach (GameObject obj in Host.Objects)
		{
			if (obj.transform.parent == null)
				Show(obj, text, board);
		}

		int columns = 0, rows = 0;
		foreach (Vector2 cell in board.Keys)
		{
			columns = Math.Max(columns, (int)cell.x + 1);
			rows = Math.Max(rows, (int)cell.y + 1);
		}
		for (int y = rows - 1; y >= 0; --y)
		{
			for (int x = 0; x < columns; ++x)
				text.Append(board[new Vector2(x, y)]);
			text.Append('\n');
		}
		return text.ToString();
	}

	/// <summary>
	/// One line for a shown label, sprite or container, then the same for its children; a board
	/// cell goes into the board.
	/// </summary>
	static void Show(GameObject obj, StringBuilder text, Dictionary<Vector2, char> board)
	{
		if (!obj.activeSelf)
			return;
		var block = obj.GetComponent<MapBlockData>();
		var label = obj.GetComponent<TextMesh>();
		var tk2dLabel = obj.GetComponent<tk2dTextMesh>();
		var sprite = obj.GetComponent<tk2dBaseSprite>();
		if (block != null)
			board[new Vector2(block.m_indexX, block.m_indexY)] = obj.renderer.sharedMaterial.name[0];
		else if (label != null)
			text.Append(obj.name).Append(": ").Append(label.text).Append(Tint(label.color)).Append('\n');
		else if (tk2dLabel != null)
			text.Append(obj.name).Append(": ").Append(tk2dLabel.text).Append('\n');
		else if (sprite != null)
			text.Append(obj.name).Append(": ").Append(sprite.spriteName).Append(Tint(sprite.color)).Append('\n');
		else if (obj.tag == "Music")
			text.Append(obj.name).Append(obj.GetComponent<AudioSource>().mute ? ": muted\n" : ": playing\n");
		else if (Scenes.Containers.Contains(obj))
			text.Append(obj.name).Append(": shown\n");

		foreach (GameObject child in Children(obj))
			Show(child, text, board);
	}

	/// <summary>The alpha when below 1, " dimmed" for another colour than white, else nothing.</summary>
	static string Tint(Color color)
	{
		if (color.a < 1f)
			return " " + color.a.ToString("0.00", CultureInfo.InvariantCulture);
		return color.r < 1f || color.g < 1f || color.b < 1f ? " dimmed" : "";
	}

	static List<GameObject> Children(GameObject parent)
	{
		return new List<GameObject>(Host.Objects).FindAll(obj => obj.transform.parent == parent.transform);
	}
	#endregion
}
