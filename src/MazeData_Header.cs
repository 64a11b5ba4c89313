using UnityEngine;
using System.Collections.Generic;

public struct MazeBox
{
	public int	mUp;				// 1 where the cell opens toward y - 1
	public int	mDown;				// ... toward y + 1
	public int	mLeft;				// ... toward x - 1
	public int	mRight;				// ... toward x + 1
	public bool	mDeadSpace;			// No path in this cell
}

// A touch seen from the last queued cell: UpLeft is up, then left.
public enum MoveResults
{
	None,
	UpOne, DownOne, LeftOne, RightOne,
	UpTwo, DownTwo, LeftTwo, RightTwo,
	UpLeft, UpRight, DownLeft, DownRight,
	LeftUp, LeftDown, RightUp, RightDown,
	Invalid
}

public class MazeData_Header : MonoBehaviour
{
	public enum PatrolStyle
	{
		PINGPONG,
		LOOPING
	}
	
	public Texture2D		mazeArt;				// Art drawn over the grid
	
	public int				maze_width = 7;
	public int				maze_height = 10;
	public MazeBox[,]		mazeGrid;
	
	[System.NonSerialized]
	public int				myBoxSize;
	[System.NonSerialized]
	public int				xOffset;
	[System.NonSerialized]
	public int				yOffset;
	[System.NonSerialized]
	public int				xEnd = 3;				// Exit at the top; the entry is (3, maze_height-1)
	[System.NonSerialized]
	public int				yEnd = 0;
	
	public Vector2[]		trapLocs;				// Unused slots are (-1,-1)
	public Vector2[]		keyLocs;
	public Vector2[]		doorLocs;
	public Vector2[]		patrolPositions;
	public int				patrolPositionMax;		// Last index whose next slot can be read
	public PatrolStyle		patrolStyle;
	
	private Vector2[,]		towardsEnd;				// Next cell on the shortest way to the exit
	private Vector2[,]		towardsStart;			// ... to the entry
	private Vector2[]		route;					// Shortest way from the entry to the exit
	
	private MazeManager		mazeManager;
	
	public void Start()
	{
		GameObject go = GameObject.Find("MazeManager");
		if (go != null)
		{
			mazeManager = go.GetComponent<MazeManager>();
		}
	}
	
	public void StartInitialization()
	{
		int targetScreenWidth = 0;
		int targetScreenHeight = 0;
		int targetLeftX = 0;
		MobileHelper.GetTargetScreenValues(ref targetScreenWidth, ref targetScreenHeight, ref targetLeftX);
		int headerHeight = (int)(targetScreenHeight/17.45);
		
		myBoxSize = (targetScreenHeight - headerHeight) / maze_height;
		xOffset = targetLeftX + (targetScreenWidth - maze_width * myBoxSize) / 2;
		yOffset = headerHeight;
		
		mazeGrid = new MazeBox[maze_width, maze_height];
		for (int x=0; x<maze_width; ++x)
		{
			for (int y=0; y<maze_height; ++y)
			{
				mazeGrid[x,y].mDeadSpace = true;
			}
		}
		
		trapLocs = UnusedLocations(3);
		keyLocs = UnusedLocations(3);
		doorLocs = UnusedLocations(1);
		patrolPositions = UnusedLocations(9);
		patrolPositionMax = patrolPositions.Length - 1;
		patrolStyle = PatrolStyle.PINGPONG;
	}
	
	private static Vector2[] UnusedLocations(int count)
	{
		Vector2[] locations = new Vector2[count];
		for (int i=0; i<count; ++i)
		{
			locations[i] = new Vector2(-1, -1);
		}
		return locations;
	}
	
	public void FinishInitialization()
	{
		towardsEnd = StepsTowards(xEnd, yEnd);
		towardsStart = StepsTowards(3, maze_height-1);
		
		List<Vector2> way = new List<Vector2>();
		Vector2 cell = new Vector2(3, maze_height-1);
		Vector2 next = FindValidAIMove(cell);
		way.Add(cell);
		while (next != cell)
		{
			cell = next;
			way.Add(cell);
			next = FindValidAIMove(cell);
		}
		route = way.ToArray();
	}
	
	// Breadth first from the goal: each cell that reaches it gets its neighbour one step closer.
	// The goal, and cells that can't reach it, point at themselves.
	private Vector2[,] StepsTowards(int goalX, int goalY)
	{
		Vector2[,] steps = new Vector2[maze_width, maze_height];
		bool[,] seen = new bool[maze_width, maze_height];
		for (int x=0; x<maze_width; ++x)
		{
			for (int y=0; y<maze_height; ++y)
			{
				steps[x,y] = new Vector2(x, y);
			}
		}
		
		Queue<Vector2> open = new Queue<Vector2>();
		open.Enqueue(new Vector2(goalX, goalY));
		seen[goalX,goalY] = true;
		int[] dx = { 0, 0, -1, 1 };
		int[] dy = { -1, 1, 0, 0 };
		while (open.Count > 0)
		{
			Vector2 cell = open.Dequeue();
			for (int d=0; d<4; ++d)
			{
				int nx = (int)cell.x + dx[d];
				int ny = (int)cell.y + dy[d];
				if (CanGo((int)cell.x, (int)cell.y, dx[d], dy[d]) && !seen[nx,ny])
				{
					seen[nx,ny] = true;
					steps[nx,ny] = cell;
					open.Enqueue(new Vector2(nx, ny));
				}
			}
		}
		return steps;
	}
	
	// Whether the cell opens one step toward (dx, dy).
	private bool CanGo(int x, int y, int dx, int dy)
	{
		if (x < 0 || y < 0 || x >= maze_width || y >= maze_height)
			return false;
		
		MazeBox box = mazeGrid[x,y];
		return (dy < 0 && box.mUp == 1) || (dy > 0 && box.mDown == 1) || (dx < 0 && box.mLeft == 1) || (dx > 0 && box.mRight == 1);
	}
	
	public bool IsDeadSpace(int x, int y)
	{
		return mazeGrid[x,y].mDeadSpace;
	}
	
	public MoveResults IsValidMove(int fromX, int fromY, int toX, int toY)
	{
		int dx = toX - fromX;
		int dy = toY - fromY;
		
		if (dx == 0 && dy == 0)
			return MoveResults.None;
		
		if (dx == 0 || dy == 0)
		{
			int stepX = System.Math.Sign(dx);
			int stepY = System.Math.Sign(dy);
			int steps = System.Math.Abs(dx + dy);
			
			if (steps <= 2 && CanGo(fromX, fromY, stepX, stepY) && (steps == 1 || CanGo(fromX+stepX, fromY+stepY, stepX, stepY)))
			{
				if (stepY < 0)
					return steps == 1 ? MoveResults.UpOne : MoveResults.UpTwo;
				if (stepY > 0)
					return steps == 1 ? MoveResults.DownOne : MoveResults.DownTwo;
				if (stepX < 0)
					return steps == 1 ? MoveResults.LeftOne : MoveResults.LeftTwo;
				return steps == 1 ? MoveResults.RightOne : MoveResults.RightTwo;
			}
		}
		else if (System.Math.Abs(dx) == 1 && System.Math.Abs(dy) == 1)
		{
			if (CanGo(fromX, fromY, 0, dy) && CanGo(fromX, toY, dx, 0))
			{
				if (dy < 0)
					return dx < 0 ? MoveResults.UpLeft : MoveResults.UpRight;
				return dx < 0 ? MoveResults.DownLeft : MoveResults.DownRight;
			}
			if (CanGo(fromX, fromY, dx, 0) && CanGo(toX, fromY, 0, dy))
			{
				if (dx < 0)
					return dy < 0 ? MoveResults.LeftUp : MoveResults.LeftDown;
				return dy < 0 ? MoveResults.RightUp : MoveResults.RightDown;
			}
		}
		
		return MoveResults.Invalid;
	}
	
	public Vector2 FindValidAIMove(Vector2 cell)
	{
		return towardsEnd[(int)cell.x, (int)cell.y];
	}
	
	public Vector2 FindMoveTowardsStart(Vector2 cell)
	{
		return towardsStart[(int)cell.x, (int)cell.y];
	}
	
	// The cell that many steps along the way from the entry (or back from the exit), never past it.
	public Vector2 FindAISpawn(int distance, bool fromStart)
	{
		int step = Mathf.Min(distance, route.Length - 1);
		if (fromStart)
			return route[step];
		return route[route.Length - 1 - step];
	}
	
	public int GetMazeLength()
	{
		return route.Length - 1;
	}
	
	public void OnGUI()
	{
		if (!Event.current.type.Equals(EventType.Repaint) || !mazeManager.IsCurrentMaze(transform))
			return;
		
		// During a transition the next maze comes in above this one, under the header's layers.
		int offset = 0;
		if (mazeManager.IsTransitioning())
		{
			offset = (int)mazeManager.GetTransitionOffset();
			MazeData_Header next = mazeManager.NextMaze.GetComponent<MazeData_Header>();
			next.DrawMaze(offset - (mazeManager.targetScreenHeight - mazeManager.headerHeight));
		}
		DrawMaze(offset);
		
		mazeManager.DrawHeader();
	}
	
	private void DrawMaze(int offset)
	{
		Graphics.DrawTexture(new Rect(xOffset, yOffset + offset, maze_width * myBoxSize, maze_height * myBoxSize), mazeArt);
	}
}
