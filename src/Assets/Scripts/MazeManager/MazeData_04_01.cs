/*
 * Builds one fixed maze into the MazeData_Header on the same GameObject, in this order:
 * StartInitialization, the MakeSegment runs on the header's grid, the trap, key, door and patrol
 * coordinates, and FinishInitialization last.
 */
using UnityEngine;

public class MazeData_04_01 : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_04_01()
	{
	}
	
	/// <summary>
	/// Init is not a Unity message method, so it runs only when other code calls it.
	/// </summary>
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// mazeGrid is passed by ref, so it must be a field of MazeData_Header, and MakeSegment can
		// write to it or replace it. The two end points of each run share either x or y.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 6, 0);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 0, 0, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 0, 6, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 2, 6, 2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 2, 1, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 2, 5, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 4, 6, 4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 4, 6, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 4, 3, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 6, 6, 6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 6, 8, 6, 9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 5, 6, 5, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 0, 8, 6, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 1, 6, 1, 8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 8, 3, 9);
		
		mazeHeader.trapLocs[0] = new Vector2 (1, 7);
		mazeHeader.trapLocs[1] = new Vector2 (1, 2);
		mazeHeader.trapLocs[2] = new Vector2 (6, 5);
		
		mazeHeader.keyLocs[0] = new Vector2 (0, 6);
		mazeHeader.keyLocs[1] = new Vector2 (6, 9);
		mazeHeader.keyLocs[2] = new Vector2 (1, 3);
		
		mazeHeader.doorLocs[0] = new Vector2 (3, 0);
		
		// The patrol is a closed rectangle: (1,2) to (1,4) to (5,4) to (5,2), and back to (1,2).
		mazeHeader.patrolPositions[0] = new Vector2 (1, 2);
		mazeHeader.patrolPositions[1] = new Vector2 (1, 4);
		mazeHeader.patrolPositions[2] = new Vector2 (5, 4);
		mazeHeader.patrolPositions[3] = new Vector2 (5, 2);
		mazeHeader.patrolPositions[4] = new Vector2 (1, 2);
		
		mazeHeader.FinishInitialization();
	}
}
