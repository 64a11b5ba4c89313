using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// One engine, one scene at a time: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes that the example builds, as the example does: taps, frames, and what was
// printed and drawn.
public class Play : IDisposable
{
	protected readonly StringWriter printed = new StringWriter();
	/// <summary>
	/// Kept so Dispose can restore it, since each test redirects Console for itself.
	/// </summary>
	private readonly TextWriter console = Console.Out;

	static Play()
	{
		// Scenes are registered once per process, before the first test runs.
		Scenes.Register();
	}

	public Play()
	{
		Console.SetOut(printed);
		MobileHelper.EnableAudio(true);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>
	/// Looked up on each use, so these follow the objects of whichever scene is loaded.
	/// </summary>
	protected static MazeManager Maze { get { return GameObject.Find("MazeManager").GetComponent<MazeManager>(); } }
	protected static PlayerManager Player { get { return GameObject.Find("PlayerManager").GetComponent<PlayerManager>(); } }
	protected static ObstacleManager Obstacles { get { return GameObject.Find("ObstacleMan").GetComponent<ObstacleManager>(); } }
	protected static PrisonerManager Prisoners { get { return GameObject.Find("PrisonerManager").GetComponent<PrisonerManager>(); } }
	protected static MazeData_Header Header { get { return Maze.CurrentMaze.GetComponent<MazeData_Header>(); } }
	protected static string MazeName { get { return Maze.CurrentMaze.gameObject.name; } }
	protected static Vector2 Cell { get { return Player.GetGridLocation(); } }
	protected static Vector2 Exit { get { return new Vector2(Header.xEnd, Header.yEnd); } }

	protected static void Tap(float x, float y) { Program.Touch(x, y, 1); }
	protected static void Wait(int frames) { Program.Wait(frames); }

	protected static void TapCell(float x, float y)
	{
		MazeData_Header header = Header;
		// Taps the centre of cell (x, y); for x = 3 the tap lands 3.5 boxes right of xOffset.
		Tap(header.xOffset + (x + 0.5f) * header.myBoxSize, header.yOffset + (y + 0.5f) * header.myBoxSize);
	}

	protected static void WaitWhile(Func<bool> condition, int frames)
	{
		// The condition is checked before each frame, so at most frames frames run, and none if it
		// is already false.
		for (int i = 0; i < frames && condition(); i++)
			Host.Frame();
	}

	protected static int Drawn(string start)
	{
		return Host.drawn.FindAll(d => d.StartsWith(start)).Count;
	}

	// The shortest way to the exit, a cell a tap, then on through the transition.
	protected static void WalkToExit()
	{
		// Stops after forty taps at most, or as soon as moves are blocked, as during a transition.
		for (int i = 0; i < 40 && !Maze.NoMovementAllowed() && Cell != Exit; i++)
		{
			Vector2 next = Header.FindValidAIMove(Cell);
			TapCell(next.x, next.y);
		}
		// Then lets the move onto the exit finish and the next maze load.
		WaitWhile(() => Maze.IsTransitioning() || (Maze.IsPlaying() && Cell == Exit), 300);
	}

	// Tutorial 1, then tutorial 2 by its key, into the first grass maze.
	protected static void PassTutorials()
	{
		Host.LoadLevel("Maze");
		WalkToExit();
		TapCell(3, 7);
		TapCell(3, 5);
		TapCell(1, 5);
		TapCell(0, 5);
		WalkToExit();
	}

	protected static void CatchPrisoners(int count)
	{
		// Thirty mazes at most, so the helper ends even if the count is never reached.
		for (int i = 0; i < 30 && Maze.GetTotalPrisoners() < count; i++)
			WalkToExit();
	}

	/// <summary>
	/// Importing from libc.so.6 ties Bridge to Linux.
	/// </summary>
	[DllImport("libc.so.6")] private static extern int dup(int fd);
	[DllImport("libc.so.6")] private static extern int dup2(int fd, int to);
	[DllImport("libc.so.6")] private static extern int close(int fd);

	// What the javabridge stand-in prints (C, to the process's standard output) meanwhile.
	protected static string Bridge(Action action)
	{
		string path = Path.GetTempFileName();
		// Native code writes to descriptor 1 directly, so Console.SetOut does not catch it.
		// Descriptor 1 points at a temporary file meanwhile and is restored even if action throws.
		int saved = dup(1);
		using (FileStream file = new FileStream(path, FileMode.Create))
		{
			dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
			try { action(); }
			finally { dup2(saved, 1); close(saved); }
		}
		// The file is read only after the stream is closed.
		string bridge = File.ReadAllText(path);
		File.Delete(path);
		return bridge;
	}
}
