/*
 * Supplies one fixed maze to the MazeData_Header on this GameObject. The grid runs and the trap,
 * key, door and patrol assignments all sit between StartInitialization and FinishInitialization.
 */
using UnityEngine;

public class MazeData_04_03 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_04_03()
	{
	}
	
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// One run covers the whole left column from y 0 to y 8. The key at (0, 0), the trap at (0,
		// 7) and the last patrol leg all lie on it.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 0, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 0, 3, 1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 0, 6, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 1, 4, 1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 1, 2, 3);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 1, 4, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 3, 6, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 3, 5, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 5, 3, 5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 6, 6, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 6, 6, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 8, 6, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 8, 3, 9);
		
		mazeHeader.trapLocs[0] = new Vector2 (2, 3);
		mazeHeader.trapLocs[1] = new Vector2 (5, 4);
		mazeHeader.trapLocs[2] = new Vector2 (0, 7);
		
		mazeHeader.keyLocs[0] = new Vector2 (0, 0);
		mazeHeader.keyLocs[1] = new Vector2 (6, 1);
		mazeHeader.keyLocs[2] = new Vector2 (3, 5);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		// The patrol goes (2,1), (2,3), (4,3), (4,1), (0,1), (0,4). It goes up and down two
		// columns, then out along y 1 and up the left column, and ends away from its start.
		mazeHeader.patrolPositions[0] = new Vector2 (2, 1);
		mazeHeader.patrolPositions[1] = new Vector2 (2, 3);
		mazeHeader.patrolPositions[2] = new Vector2 (4, 3);
		mazeHeader.patrolPositions[3] = new Vector2 (4, 1);
		mazeHeader.patrolPositions[4] = new Vector2 (0, 1);
		mazeHeader.patrolPositions[5] = new Vector2 (0, 4);
		
		mazeHeader.FinishInitialization();
	}
}
