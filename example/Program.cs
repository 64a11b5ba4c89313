// The start: plays the Unity host's part. It loads the scene Splash, then reads commands from
// standard input, one a line (X, Y top-down, as the game draws), and prints a status line after each:
//   tap X Y      a touch that begins this frame; no touch next frame
//   hold X Y N   a touch held for N frames (Began, then Stationary), then let go
//   wait N       N frames without a touch
//   suspend      the app goes to the background
//   show         what the last frame drew
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadLevel("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			if (words[0] == "tap" && words.Length == 3)
				Touch(float.Parse(words[1]), float.Parse(words[2]), 1);
			else if (words[0] == "hold" && words.Length == 4)
				Touch(float.Parse(words[1]), float.Parse(words[2]), int.Parse(words[3]));
			else if (words[0] == "wait" && words.Length == 2)
				Wait(int.Parse(words[1]));
			else if (words[0] == "suspend")
				Host.Suspend();
			else if (words[0] == "show")
				Console.WriteLine("  " + string.Join("\n  ", Host.drawn));
			else
			{
				Console.WriteLine("commands: tap X Y, hold X Y N, wait N, suspend, show");
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	public static void Touch(float x, float y, int frames)
	{
		Touch touch = new Touch();
		touch.position = new Vector2(x, Screen.height - y);
		for (int i = 0; i < frames; i++)
		{
			touch.phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary;
			Host.touches.Add(touch);
			Host.Frame();
			Host.touches.Clear();
		}
		Host.Frame();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++)
			Host.Frame();
	}

	public static string Status()
	{
		if (Host.scene != "Maze")
			return "[" + Host.scene + "]";
		MazeManager maze = GameObject.Find("MazeManager").GetComponent<MazeManager>();
		PlayerManager player = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
		string time = maze.GetTimeRemaining();
		string state = maze.IsPaused() ? "paused"
			: maze.IsRecapped() ? (time == "0:00" ? "game over" : "recap")
			: maze.IsPlaying() ? "playing"
			: maze.IsWaiting() ? "waiting" : "transition";
		return "[Maze " + maze.CurrentMaze.gameObject.name + " player " + player.GetGridLocation() + " " + state
			+ " time " + time + " score " + maze.GetScore() + " prisoners " + maze.GetTotalPrisoners() + "]";
	}
}
