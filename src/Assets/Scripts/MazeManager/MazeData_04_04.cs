/*
 * Defines one fixed maze for the sibling MazeData_Header. StartInitialization runs first, then the
 * MakeSegment runs on the header's grid, then the trap, key, door and patrol coordinates, and
 * FinishInitialization last.
 */
using UnityEngine;

public class MazeData_04_04 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_04_04()
	{
	}
	
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// Row y 0 starts at x 1 and the left column starts at y 2, so (0, 0) and (0, 1) lie on no
		// run. The run from (1, 0) to (1, 2) links the door row to the rest.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 0, 3, 0);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 0, 6, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 0, 1, 2);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 2, 0, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 2, 2, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 2, 2, 4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 6, 2, 9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 3, 6, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 4, 4, 4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 3, 4, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 8, 4, 9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 6, 4, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 8, 6, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 9, 4, 9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 8, 2, 8);
		
		mazeHeader.trapLocs[0] = new Vector2 (0, 2);
		mazeHeader.trapLocs[1] = new Vector2 (3, 4);
		mazeHeader.trapLocs[2] = new Vector2 (0, 6);
		
		// Keys 0 and 1 sit at the two ends of the right-column run from (6, 0) to (6, 8).
		mazeHeader.keyLocs[0] = new Vector2 (6, 0);
		mazeHeader.keyLocs[1] = new Vector2 (6, 8);
		mazeHeader.keyLocs[2] = new Vector2 (2, 6);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		// The six patrol points trace an open path from (6,1) across to (2,8), and each hop lies
		// on one laid run.
		mazeHeader.patrolPositions[0] = new Vector2 (6, 1);
		mazeHeader.patrolPositions[1] = new Vector2 (6, 3);
		mazeHeader.patrolPositions[2] = new Vector2 (4, 3);
		mazeHeader.patrolPositions[3] = new Vector2 (4, 6);
		mazeHeader.patrolPositions[4] = new Vector2 (2, 6);
		mazeHeader.patrolPositions[5] = new Vector2 (2, 8);
		
		mazeHeader.FinishInitialization();
	}
}
