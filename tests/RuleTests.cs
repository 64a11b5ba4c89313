/*
 * Checks game rules outside of play: the route tables and move rules of every MazeData_ maze,
 * ThousandsFormat, MainMenu's rect animation and the sprite sheet animator. The constructor loads
 * an empty scene, so no scene objects run beside the ones built here.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	public RuleTests()
	{
		Host.AddScene("Empty", () => { });
		Host.LoadLevel("Empty");
	}

	static MazeData_Header Build(string data)
	{
		GameObject maze = new GameObject(data);
		MazeData_Header header = maze.AddComponent<MazeData_Header>();
		// Adds the maze's own data component, the type named by data; Init then goes to both
		// components, which the tests count on to fill the grid and route tables.
		maze.AddComponent(typeof(MazeManager).Assembly.GetType(data));
		header.BroadcastMessage("Init");
		return header;
	}

	[Fact]
	public void EveryMazeLeadsFromItsEntryToItsExitAndBack()
	{
		Type[] mazes = Array.FindAll(typeof(MazeManager).Assembly.GetTypes(), t => t.Name.StartsWith("MazeData_") && t != typeof(MazeData_Header));
		Assert.Equal(18, mazes.Length);
		foreach (Type data in mazes)
		{
			MazeData_Header header = Build(data.Name);
			Vector2 entry = new Vector2(3, 9);
			Vector2 exit = new Vector2(3, 0);
			Vector2 cell = entry;
			for (int i = 0; i < header.GetMazeLength(); i++)
			{
				Vector2 next = header.FindValidAIMove(cell);
				// The enum range UpOne..RightOne holds just the four one-cell moves, so each route
				// step must be a single open step and must match route cell i+1.
				Assert.InRange(header.IsValidMove((int)cell.x, (int)cell.y, (int)next.x, (int)next.y), MoveResults.UpOne, MoveResults.RightOne);
				Assert.Equal(header.FindAISpawn(i + 1, true), next);
				cell = next;
			}
			Assert.Equal(exit, cell);
			// The exit points at itself, which is how FinishInitialization knows the route has
			// ended.
			Assert.Equal(exit, header.FindValidAIMove(exit));
			for (int i = 0; i < header.GetMazeLength(); i++)
				cell = header.FindMoveTowardsStart(cell);
			Assert.Equal(entry, cell);
			Assert.Equal(exit, header.FindAISpawn(100, true));
			Assert.Equal(entry, header.FindAISpawn(header.GetMazeLength(), false));
		}
		Assert.Equal(11, Build("MazeData_01_01").GetMazeLength());
		// 9 steps is the least any route from (3,9) to (3,0) can take.
		Assert.Equal(9, Build("MazeData_Empty").GetMazeLength());
	}

	[Fact]
	public void MovesAreOneOrTwoCellsStraightOrOneTurnThroughOpenings()
	{
		MazeData_Header header = Build("MazeData_01_01");
		// Each row: from x, from y, to x, to y, and the expected result.
		object[,] moves = {
			{ 3, 9, 3, 9, MoveResults.None },
			{ 3, 9, 3, 8, MoveResults.UpOne }, { 3, 8, 3, 9, MoveResults.DownOne },
			{ 4, 7, 3, 7, MoveResults.LeftOne }, { 3, 7, 4, 7, MoveResults.RightOne },
			{ 3, 9, 3, 7, MoveResults.UpTwo }, { 3, 7, 3, 9, MoveResults.DownTwo },
			{ 3, 7, 1, 7, MoveResults.LeftTwo }, { 1, 7, 3, 7, MoveResults.RightTwo },
			{ 4, 4, 3, 3, MoveResults.UpLeft }, { 3, 8, 4, 7, MoveResults.UpRight },
			{ 4, 6, 3, 7, MoveResults.DownLeft }, { 1, 6, 2, 7, MoveResults.DownRight },
			{ 2, 7, 1, 6, MoveResults.LeftUp }, { 4, 7, 3, 8, MoveResults.LeftDown },
			{ 3, 7, 4, 6, MoveResults.RightUp }, { 3, 3, 4, 4, MoveResults.RightDown },
			{ 4, 5, 3, 5, MoveResults.Invalid },	// a wall
			{ 3, 9, 3, 6, MoveResults.Invalid },	// too far
			{ 3, 1, 4, 2, MoveResults.Invalid },	// no turn leads there
		};
		for (int i = 0; i < moves.GetLength(0); i++)
			Assert.Equal(moves[i, 4], header.IsValidMove((int)moves[i, 0], (int)moves[i, 1], (int)moves[i, 2], (int)moves[i, 3]));
		Assert.True(header.IsDeadSpace(3, 5));
		Assert.False(header.IsDeadSpace(4, 5));
	}

	[Fact]
	public void ThousandsFormatPutsCommasBetweenThousandsAndMillions()
	{
		Assert.Equal("999", MobileHelper.ThousandsFormat(999));
		Assert.Equal("-5000", MobileHelper.ThousandsFormat(-5000));
		Assert.Equal("1,000", MobileHelper.ThousandsFormat(1000));
		Assert.Equal("12,005", MobileHelper.ThousandsFormat(12005));
		Assert.Equal("1,000,000", MobileHelper.ThousandsFormat(1000000));
		Assert.Equal("12,045,678", MobileHelper.ThousandsFormat(12045678));
		Assert.Equal("999,999,999", MobileHelper.ThousandsFormat(999999999));
		// Negative numbers and values of a billion or more come back without commas.
		Assert.Equal("1000000000", MobileHelper.ThousandsFormat(1000000000));
	}

	[Fact]
	public void AnimatedRectsWaitTheirDelayThenMoveToTheirTarget()
	{
		AnimatedRect[] rects = new AnimatedRect[1];
		rects[0].Start = new Vector2(0, 100);
		rects[0].Target = new Vector2(300, 400);
		// A delay of 2.5 frames and a move of 2 frames, at the stub's 1/30 second a frame.
		rects[0].startTimeDelay = 2.5f / 30;
		rects[0].startMoveTimer = 2f / 30;
		rects[0].Current = rects[0].Target;
		MainMenu.ResetAnimRects(ref rects);
		Assert.Equal(rects[0].Start, rects[0].Current);
		Assert.True(MainMenu.UpdateAnimRects(ref rects));
		Assert.True(MainMenu.UpdateAnimRects(ref rects));
		Assert.True(MainMenu.UpdateAnimRects(ref rects));
		Assert.Equal(rects[0].Start, rects[0].Current);
		Assert.True(MainMenu.UpdateAnimRects(ref rects));
		// Three frames use up the delay; the first of the two move frames lands half way: (0,100)
		// + 0.5 x (300,300) = (150,250).
		Assert.Equal(new Vector2(150, 250), rects[0].Current);
		Assert.True(MainMenu.UpdateAnimRects(ref rects));
		Assert.Equal(rects[0].Target, rects[0].Current);
		Assert.False(MainMenu.UpdateAnimRects(ref rects));
	}

	[Fact]
	public void SpriteSheetsPlayALoopOverThenTheNextOneAsked()
	{
		SpriteSheetAnimator sheet = new GameObject("sheet").AddComponent<SpriteSheetAnimator>();
		sheet.sheet = new Texture2D(400, 300);
		sheet.sheet.name = "sheet";
		sheet.sprites = new Vector2(4, 3);
		sheet.loopsOptional = new int[] { 4, 8, 0 };
		sheet.animationDelay = 2;
		// One frame lets the host call the animator's Start before it is used.
		Host.Frame();
		Func<int> sprite = () =>
		{
			Host.drawn.Clear();
			sheet.showMe(0, 0, 10, 10);
			// Token 5 is the source rect's corner. u*4 gives the column, and (2 - v*3) gives the
			// row from the top, since v counts up from the bottom. Sprite 5, for example, is u
			// 0.25, v 1/3: 1 + (2-1)*4 = 5.
			string[] uv = Host.drawn[0].Split(' ')[5].Split(',');
			return (int)Math.Round(float.Parse(uv[0], CultureInfo.InvariantCulture) * 4 + (2 - float.Parse(uv[1], CultureInfo.InvariantCulture) * 3) * 4);
		};
		sheet.changeAnimation(1);
		Assert.Equal(4, sprite());
		int[] played = new int[8];
		for (int i = 0; i < played.Length; i++)
		{
			sheet.AnimateMe();
			sheet.AnimateMe();
			played[i] = sprite();
		}
		// With loops starting at 4 and 8, animation 1 cycles through sprites 4 to 7, one step per
		// two AnimateMe calls.
		Assert.Equal(new[] { 5, 6, 7, 4, 5, 6, 7, 4 }, played);
		sheet.changeAnimation(0, 2);
		for (int i = 0; i < played.Length; i++)
		{
			sheet.AnimateMe();
			sheet.AnimateMe();
			played[i] = sprite();
		}
		// Animation 0 plays 1, 2, 3 once, then animation 2 takes over and loops 8 to 11.
		Assert.Equal(new[] { 1, 2, 3, 8, 9, 10, 11, 8 }, played);
	}
}
