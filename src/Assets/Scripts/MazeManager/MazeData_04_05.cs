/*
 * Writes one fixed maze into the MazeData_Header attached to the same GameObject. It runs
 * StartInitialization, then the MakeSegment calls on the header's grid, then the trap, door, key
 * and patrol assignments, and FinishInitialization last.
 */
using UnityEngine;

public class MazeData_04_05 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_04_05()
	{
	}
	
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 3, 0);
		// The bottom row is split at x 4, so no run covers (4, 0). The run from x 0 to x 3 ends at
		// the door cell (3, 0), and the run from x 5 to x 6 starts the right-hand branch.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 0, 6, 0);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 0, 5, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 2, 4, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 0, 2, 3);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 0, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 3, 4, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 2, 5, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 4, 5, 4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 4, 5, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 9, 6, 9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 6, 5, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 6, 2, 7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 7, 2, 7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 7, 1, 9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 9, 3, 9);
		
		// Trap 0 and patrol point 1 both sit on (0, 0), the corner shared by row y 0 and column x
		// 0.
		mazeHeader.trapLocs[0] = new Vector2 (0, 0);
		mazeHeader.trapLocs[1] = new Vector2 (2, 2);
		mazeHeader.trapLocs[2] = new Vector2 (1, 3);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		mazeHeader.keyLocs[0] = new Vector2 (6, 0);
		mazeHeader.keyLocs[1] = new Vector2 (6, 9);
		mazeHeader.keyLocs[2] = new Vector2 (0, 9);
		
		// The eight patrol points run from (0,1) to (5,0), and each hop follows one laid run. For
		// example, (2,0) to (2,3) is exactly the run laid from (2, 0) to (2, 3).
		mazeHeader.patrolPositions[0] = new Vector2 (0, 1);
		mazeHeader.patrolPositions[1] = new Vector2 (0, 0);
		mazeHeader.patrolPositions[2] = new Vector2 (2, 0);
		mazeHeader.patrolPositions[3] = new Vector2 (2, 3);
		mazeHeader.patrolPositions[4] = new Vector2 (4, 3);
		mazeHeader.patrolPositions[5] = new Vector2 (4, 2);
		mazeHeader.patrolPositions[6] = new Vector2 (5, 2);
		mazeHeader.patrolPositions[7] = new Vector2 (5, 0);
		
		mazeHeader.FinishInitialization();
	}
}
