/*
 * Plays the Maze scene as a player would, through the Play helpers: taps at cell centres or fixed
 * screen points and runs of frames. After each step it checks the player's cell, the maze shown,
 * the clock, the score and the prisoner count, along with the printed sounds, vibrations and
 * bridge calls and what the last frame drew. Each test loads the scene itself, often through
 * PassTutorials to reach the first timed maze.
 */
using System;
using UnityEngine;
using Xunit;

public class MazeTests : Play
{
	/// <summary>
	/// Counts printed lines equal to the whole line; printed is new for each test, so counts start
	/// at zero.
	/// </summary>
	int Count(string line) { return Array.FindAll(printed.ToString().Split('\n'), l => l == line).Length; }

	[Fact]
	public void FirstTouchBeginsPlayTapsMoveAlongOpeningsAndAWallLocksTheTouch()
	{
		Host.LoadLevel("Maze");
		Wait(5);
		Assert.True(Maze.IsWaiting());
		TapCell(3, 7);							// two up, as the first touch
		Assert.True(Maze.IsPlaying());
		Assert.Equal(new Vector2(3, 7), Cell);
		TapCell(4, 6);							// right, then up
		Assert.Equal(new Vector2(4, 6), Cell);
		TapCell(4, 5);
		Assert.Equal(new Vector2(4, 5), Cell);
		Assert.Equal(0, Count("vibrate"));
		// Holds cell (3,5) for ten frames; from (4,5) that way is a wall (the Invalid row in
		// RuleTests). The counts of one below show that the held touch is refused once, not once a
		// frame.
		Program.Touch(Header.xOffset + 3.5f * Header.myBoxSize, Header.yOffset + 5.5f * Header.myBoxSize, 10);
		Assert.Equal(new Vector2(4, 5), Cell);
		Assert.Equal(1, Count("vibrate"));
		Assert.Equal(1, Count("sound: sound_wall_hit"));
		TapCell(4, 4);
		Assert.Equal(new Vector2(4, 4), Cell);
	}

	[Fact]
	public void TapsQueueAheadOfASlowPlayerAndATwoCellMoveTakesTheLastSlotItCan()
	{
		Host.LoadLevel("Maze");
		TapCell(3, 9);
		Player.moveSpeed = 90;					// a cell a second: the taps queue up
		for (int i = 0; i < 9; i++)
			TapCell(3, 8 + i % 2);
		TapCell(4, 7);							// up, then right, with one slot left
		Wait(400);
		// (4,7) is UpRight from (3,8), two cells by way of (3,7); with one slot left only that
		// first cell is queued, and 400 frames at 30 frames a cell cover all the queued moves.
		Assert.Equal(new Vector2(3, 7), Cell);
	}

	/// <summary>
	/// Keeps the player's draw from the comma after " from ": the source rect's y, width and
	/// height. Two draws are then equal when the same sheet row is used, whichever frame of it.
	/// </summary>
	string PlayerSpriteRow() { string d = Host.drawn.Find(s => s.StartsWith("texture playerSheet")); return d.Substring(d.IndexOf(',', d.IndexOf(" from "))); }

	[Fact]
	public void AHeldTouchOffTheCellsOrAcrossACornerKeepsOneFacing()
	{
		Host.LoadLevel("Maze");
		TapCell(3, 8);
		TapCell(3, 9);
		string south = PlayerSpriteRow();
		Program.Touch(630, 950, 5);				// near no cell
		Assert.Equal(south, PlayerSpriteRow());
		TapCell(3, 8);
		string north = PlayerSpriteRow();
		Player.moveSpeed = 90;
		Program.Touch(Header.xOffset + 2.5f * Header.myBoxSize, Header.yOffset + 7.5f * Header.myBoxSize, 5);	// up, then left
		Assert.Equal(north, PlayerSpriteRow());
	}

	[Fact]
	public void TutorialsShowTheirPopupsAndTheDoorWaitsForTheKey()
	{
		Host.LoadLevel("Maze");
		Wait(1);
		// Drawn popups are told apart by the screen x,y that follows the texture name.
		Assert.Equal(1, Drawn("texture popups 160,600"));
		TapCell(3, 7);
		Assert.Equal(0, Drawn("texture popups 160,600"));
		Assert.Equal(1, Drawn("texture popups 100,75"));
		WalkToExit();
		Assert.Equal("Maze_01_02", MazeName);
		Assert.Equal(new Vector2(3, 9), Cell);
		Assert.Equal(1, Drawn("texture popups 100,100"));
		Assert.Equal(1, Drawn("texture popups 50,525"));
		Assert.Equal(1, Drawn("texture obst_door"));
		TapCell(3, 7);
		TapCell(3, 5);
		TapCell(3, 3);
		TapCell(3, 1);
		// The step onto the exit is refused while the door stands: the player stays at (3,1), with
		// one vibration.
		TapCell(3, 0);
		Assert.Equal(new Vector2(3, 1), Cell);	// the door
		Assert.Equal(1, Count("vibrate"));
		TapCell(3, 3);
		TapCell(3, 5);
		TapCell(1, 5);
		// Back down and left to (0,5), where the key is picked up; after that the door and its
		// popup are no longer drawn.
		TapCell(0, 5);
		Assert.Equal(1, Count("sound: sound_key_grabbed"));
		Assert.Equal(0, Drawn("texture obst_door"));
		Assert.Equal(0, Drawn("texture popups 100,100"));
		Assert.Equal("30:00", Maze.GetTimeRemaining());
		WalkToExit();
		Assert.StartsWith("Maze_02_", MazeName);
		Assert.Equal(1, Drawn("texture popups 100,610"));
		Assert.Equal(1, Drawn("texture prisonerSheet"));
		TapCell(3, 9);
		Wait(10);
		// Ten frames after the first touch on the timed maze the clock has left 30:00; the exact
		// text is compared.
		Assert.Equal("29:60", Maze.GetTimeRemaining());
	}

	[Fact]
	public void APrisonerRunsAheadLeavingATrailAndIsCaughtOrComesBackOnTheNextMaze()
	{
		PassTutorials();
		Assert.True(Prisoners.IsCurrentPrisonerOnScreen());
		Vector2 spawn = Header.FindAISpawn(10, true);
		// The prisoner is drawn ten cells along the route from the entry; its x is that cell's
		// left edge plus the shift the test expects.
		Assert.Equal(1, Drawn("texture prisonerSheet " + (Header.xOffset + spawn.x * Header.myBoxSize + 1 - 11.25f) + ","));
		Assert.InRange(Drawn("texture prisonerTrail"), 11, 20);
		TapCell(3, 9);
		WaitWhile(() => Prisoners.IsCurrentPrisonerOnScreen(), 300);	// it escapes by the exit
		Assert.Equal(0, Maze.GetTotalPrisoners());
		WalkToExit();
		Assert.True(Prisoners.IsCurrentPrisonerOnScreen());
		// The clock text m:ss is read as a number for comparing, e.g. 29:45 gives 29.45.
		float time = float.Parse(Maze.GetTimeRemaining().Replace(':', '.'));
		CatchPrisoners(1);
		Assert.Equal(1, Maze.GetTotalPrisoners());
		Assert.Equal(1, Count("sound: sound_capture"));
		Assert.InRange(Maze.GetScore(), 2000, 3500);
		Assert.True(float.Parse(Maze.GetTimeRemaining().Replace(':', '.')) > time);
	}

	[Fact]
	public void FiveCapturesBringTheRecapAndContinueStartsTheNextLevelSet()
	{
		PassTutorials();
		CatchPrisoners(5);
		Assert.Equal(5, Maze.GetTotalPrisoners());
		Wait(40);
		Assert.True(Maze.IsRecapped());
		Assert.Equal(1, Drawn("label LEVEL 1||SCORE:"));
		Assert.Equal(2, Drawn("label " + MobileHelper.ThousandsFormat(Maze.GetScore()) + " "));	// and the header's
		Tap(450, 860);
		Wait(20);
		Assert.True(Maze.IsWaiting());
		Assert.StartsWith("Maze_03_", MazeName);
		Assert.Equal(new Vector2(3, 9), Cell);
		Assert.Equal(1, Drawn("texture obst_trap"));
		// Each call steps the level set at once; the third call wraps back to Maze_02_ mazes, now
		// with two traps.
		Maze.GoToNextLevelSet1();
		Wait(1);
		Assert.StartsWith("Maze_04_", MazeName);
		Assert.Equal(1, Drawn("texture obst_trap"));
		Assert.Equal(1, Drawn("texture obst_door"));
		Assert.Equal(1, Drawn("texture keySheet"));
		Maze.GoToNextLevelSet1();
		Wait(1);
		Assert.StartsWith("Maze_02_", MazeName);
		Assert.Equal(2, Drawn("texture obst_trap"));
	}

	[Fact]
	public void ATrapStopsThePlayerAndThePatrolSendsACaughtPlayerBack()
	{
		Host.LoadLevel("Maze");
		Wait(1);
		Obstacles.AddObstacle(new Vector2(3, 8), ObstacleManager.TrapType.TRAP);
		TapCell(3, 7);
		// The trap at (3,8) stops the two-cell move halfway, with a sound and a vibration.
		Assert.Equal(new Vector2(3, 8), Cell);
		Assert.Equal(1, Count("sound: sound_trap_hit"));
		Assert.Equal(1, Count("vibrate"));
		// Brings a patrol onto the current maze, as the patrolSheet draw that follows shows.
		Obstacles.NextMaze(true, 0, 4, false);
		Wait(1);
		string patrol = Host.drawn.Find(d => d.StartsWith("texture patrolSheet"));
		TapCell(3, 7);
		Assert.Equal(new Vector2(3, 7), Cell);
		Wait(5);
		Assert.NotEqual(patrol, Host.drawn.Find(d => d.StartsWith("texture patrolSheet")));
		Assert.True(Drawn("texture patrolTrail") > 0);
		WaitWhile(() => Cell == new Vector2(3, 7), 300);
		// Once the patrol catches the player, the player is sent back to the entry (3,9).
		Assert.Equal(new Vector2(3, 9), Cell);
		Assert.Contains("sound: sound_patrol_caught", printed.ToString());
		Assert.Equal(2, Count("vibrate"));
	}

	[Fact]
	public void ALoopingPatrolClosesItsLoopFromTheLastWaypointAndGoesRound()
	{
		Host.LoadLevel("Maze");
		TapCell(3, 9);
		Header.patrolStyle = MazeData_Header.PatrolStyle.LOOPING;
		Obstacles.NextMaze(true, 0, 4, false);
		string closing = "texture patrolTrail " + (Header.xOffset + 2 * Header.myBoxSize) + "," + (Header.yOffset + 2 * Header.myBoxSize) + " ";	// (3,2) back to (1,2)
		// Waits up to 300 frames for the trail segment that closes the loop.
		WaitWhile(() => Drawn(closing) == 0, 300);
		Assert.Equal(1, Drawn(closing));
		Wait(60);
		Assert.True(Drawn("texture patrolTrail") > 0);
	}

	[Fact]
	public void TheClockWarnsThenEndsTheGameWhichSubmitsTheScore()
	{
		PassTutorials();
		CatchPrisoners(1);
		TapCell(3, 9);
		// Bridge catches what the native bridge writes to standard output while the clock runs
		// down.
		string bridge = Bridge(() => WaitWhile(() => !Maze.IsRecapped(), 3000));
		Assert.Equal("0:00", Maze.GetTimeRemaining());
		Assert.Equal(5, Count("sound: sound_tick"));
		Assert.Equal("javabridge: submitScore " + Maze.GetScore() + " \"" + MobileHelper.ThousandsFormat(Maze.GetScore()) + "\" to YOUR_LEADERBOARD_ID\n", bridge);
		Wait(20);
		Assert.Equal(1, Drawn("label SCORE:|" + MobileHelper.ThousandsFormat(Maze.GetScore()) + "||PRISONERS CAUGHT:|1||AVG. SPEED:|"));
		// The game-over restart button gives a fresh Maze scene with a zero score.
		Tap(450, 650);
		Wait(10);
		Assert.Equal("Maze", Host.scene);
		Assert.True(Maze.IsWaiting());
		Assert.Equal(0, Maze.GetScore());
	}

	[Fact]
	public void GameOverMainMenuOpensTheMenuAndNoScoreIsSubmittedWithoutACapture()
	{
		PassTutorials();
		TapCell(3, 9);
		string bridge = Bridge(() => WaitWhile(() => !Maze.IsRecapped(), 1000));
		Assert.Equal("", bridge);
		Wait(20);
		Tap(450, 800);
		Assert.Equal("MainMenu", Host.scene);
	}

	[Fact]
	public void PauseResumeMuteMainMenuAndTheBackgroundPause()
	{
		Host.LoadLevel("Maze");
		TapCell(3, 9);
		Tap(50, 25);
		Assert.True(Maze.IsPaused());
		Assert.Contains("sound: sound_pause", printed.ToString());
		Wait(25);
		// A single button mutes both music and effects; a second tap turns music back on.
		Tap(85, 870);
		Assert.False(MobileHelper.MusicEnabled());
		Assert.False(MobileHelper.FXEnabled());
		Tap(85, 870);
		Assert.True(MobileHelper.MusicEnabled());
		// Resume: the pause menu takes its frames to leave, then the loop music starts again.
		Tap(200, 280);
		Wait(15);
		Assert.True(Maze.IsPlaying());
		Assert.EndsWith("music: sound_bgm_loop (loop)\n", printed.ToString());
		Host.Suspend();
		Assert.True(Maze.IsPaused());
		Wait(25);
		Tap(200, 420);
		Assert.Equal("MainMenu", Host.scene);
	}

	[Fact]
	public void TheHeaderShowsTimerScoreAndASquarePerPrisoner()
	{
		PassTutorials();
		CatchPrisoners(1);
		Wait(1);
		Assert.Equal(1, Drawn("label " + Maze.GetTimeRemaining() + " "));
		Assert.Matches("^\\d,\\d\\d\\d$", MobileHelper.ThousandsFormat(Maze.GetScore()));
		Assert.Equal(1, Drawn("label " + MobileHelper.ThousandsFormat(Maze.GetScore()) + " "));
		Assert.Equal(1, Drawn("texture orange"));
		Assert.Equal(3, Drawn("texture letterboxBlack"));
	}
}
