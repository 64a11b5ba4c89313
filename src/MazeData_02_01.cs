/*
 * Builds one maze layout on the MazeData_Header that sits on the same object, and runs when
 * MazeManager.Awake broadcasts Init to each maze. Between StartInitialization and
 * FinishInitialization it opens corridors in the header's grid with MazeManager.MakeSegment. It
 * then fills the trap, key, door and patrol position slots with grid coordinates.
 */
using UnityEngine;

public class MazeData_02_01 : MonoBehaviour
{
	private MazeData_Header mazeHeader;
	
	public void Init()
	{
		mazeHeader = (MazeData_Header)GetComponent("MazeData_Header");
		mazeHeader.StartInitialization();
		
		// Tutorial_03 (later renamed to Maze_02_01)
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,0, 6,0);
		// Each segment must lie on one row or column with start coordinates no larger than end
		// ones, because MakeSegment only walks from start up to end; 0,0 to 0,5 links cells (0,0)
		// through (0,5).
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,0, 0,5);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 6,0, 6,5);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,5, 2,5);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 2,2, 2,7);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 4,2, 4,7);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 2,2, 6,2);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,7, 6,7);		
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,9, 6,9);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0,7, 0,9);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 6,7, 6,9);
		
		// White Crosses
		mazeHeader.trapLocs[0] = new Vector2(0,4);
		mazeHeader.trapLocs[1] = new Vector2(2,6);
		mazeHeader.trapLocs[2] = new Vector2(6,8);

		// Red Doors and Keys LOTSA KEYS!!!
		mazeHeader.keyLocs[0] = new Vector2(2,2);
		mazeHeader.keyLocs[1] = new Vector2(6,5);
		mazeHeader.keyLocs[2] = new Vector2(0,9);
		mazeHeader.doorLocs[0] = new Vector2(3,0);
		
		// Blue Guards
		mazeHeader.patrolPositions[0] = new Vector2(2,0);
		// The patrol positions are listed in order and each one lies on a corridor carved above.
		mazeHeader.patrolPositions[1] = new Vector2(0,0);
		mazeHeader.patrolPositions[2] = new Vector2(0,5);
		mazeHeader.patrolPositions[3] = new Vector2(2,5);
		mazeHeader.patrolPositions[4] = new Vector2(2,2);
		
		mazeHeader.FinishInitialization();
	}
}
