/*
 * Loads a denser fixed maze into the sibling MazeData_Header. After StartInitialization it lays
 * many short straight runs through MazeManager.MakeSegment, grouped roughly by row from y 0 up to
 * y 9. It then stores three traps, three keys, the door and an eight-point patrol before
 * FinishInitialization.
 */
using UnityEngine;

public class MazeData_04_02 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_04_02()
	{
	}
	
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 6, 0);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 0, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 0, 6, 2);
		// Row y 2 is laid as two stubs, x 0 to 1 and x 5 to 6, so x 2 to 4 at that row is left
		// off. Columns x 1 and x 5 then drop from those stubs to y 4.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 2, 1, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 2, 6, 2);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 2, 1, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 2, 5, 4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 4, 6, 5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 3, 3, 5);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 3, 5, 3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 4, 1, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 4, 6, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 4, 0, 5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 5, 4, 5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 5, 2, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 5, 4, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 6, 5, 6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 6, 2, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 6, 1, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 7, 1, 7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 6, 5, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 7, 6, 7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 8, 5, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 8, 2, 8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 9, 4, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 2, 8, 2, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 8, 4, 9);
		
		// Trap 0 sits on (0, 0), the same cell where the patrol starts.
		mazeHeader.trapLocs[0] = new Vector2 (0, 0);
		mazeHeader.trapLocs[1] = new Vector2 (5, 2);
		mazeHeader.trapLocs[2] = new Vector2 (2, 6);
		
		mazeHeader.keyLocs[0] = new Vector2 (0, 5);
		mazeHeader.keyLocs[1] = new Vector2 (6, 7);
		mazeHeader.keyLocs[2] = new Vector2 (6, 5);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		// The patrol runs from (0,0) to (0,2), (1,2), (1,3), (5,3), (5,2), (6,2) and (6,0). Each
		// hop follows one laid run, and the list does not repeat its first point.
		mazeHeader.patrolPositions[0] = new Vector2 (0, 0);
		mazeHeader.patrolPositions[1] = new Vector2 (0, 2);
		mazeHeader.patrolPositions[2] = new Vector2 (1, 2);
		mazeHeader.patrolPositions[3] = new Vector2 (1, 3);
		mazeHeader.patrolPositions[4] = new Vector2 (5, 3);
		mazeHeader.patrolPositions[5] = new Vector2 (5, 2);
		mazeHeader.patrolPositions[6] = new Vector2 (6, 2);
		mazeHeader.patrolPositions[7] = new Vector2 (6, 0);
		
		mazeHeader.FinishInitialization();
	}
}
