/*
 * Fills the sibling MazeData_Header with one fixed maze: it opens the header's initialization,
 * lays straight runs into its mazeGrid through MazeManager.MakeSegment, writes the trap, key, door
 * and patrol coordinates, then calls FinishInitialization.
 */
using UnityEngine;

public class MazeData_03_05 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_03_05()
	{
	}
	
	public void Init() {
		// GetComponent returns null if this GameObject has no MazeData_Header, and the next line
		// would then throw.
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 3, 0);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 0, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 2, 6, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 2, 6, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 2, 1, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 4, 2, 4, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 4, 4, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 4, 0, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 6, 2, 6);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 9, 6, 9);
		
		mazeHeader.trapLocs[0] = new Vector2 (3, 4);
		mazeHeader.trapLocs[1] = new Vector2 (6, 3);
		mazeHeader.trapLocs[2] = new Vector2 (4, 6);
		
		mazeHeader.keyLocs[0] = new Vector2 (6, 4);
		mazeHeader.keyLocs[1] = new Vector2 (2, 4);
		mazeHeader.keyLocs[2] = new Vector2 (2, 6);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		// The patrol corners trace the loop (1,2), (1,4), (4,4), (4,2) and back to (1,2). Each
		// consecutive pair lies on one run laid above.
		mazeHeader.patrolPositions[0] = new Vector2 (1, 2);
		mazeHeader.patrolPositions[1] = new Vector2 (1, 4);
		mazeHeader.patrolPositions[2] = new Vector2 (4, 4);
		mazeHeader.patrolPositions[3] = new Vector2 (4, 2);
		mazeHeader.patrolPositions[4] = new Vector2 (1, 2);
		
		mazeHeader.FinishInitialization();
	}
}
