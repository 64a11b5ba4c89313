/*
 * Builds one maze layout into the MazeData_Header on the same GameObject. Init opens the header
 * and draws segments into its mazeGrid through MazeManager.MakeSegment. It then fills fixed trap,
 * door and key coordinates plus six patrol points, and closes the header with FinishInitialization
 * as its last step.
 */
using UnityEngine;

public class MazeData_03_03 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// The door segment 0,0–3,0 ends at (3,0), which is the point stored in doorLocs[0].
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,0,3,0); // Door
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,0,0,4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,1,6,1);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,2,2,2);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,3,1);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,1,6,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,2,2,6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,4,4,4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,6,6,6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,6,1,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,1,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,4,4,6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,0,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,9,3,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,9,6,9);
		
		mazeHeader.trapLocs[0] = new Vector2(1,2); // Traps
		mazeHeader.trapLocs[1] = new Vector2(2,5);
		mazeHeader.trapLocs[2] = new Vector2(6,4);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		// Key (0,4) is the far end of the segment 0,0–0,4, and key (5,9) is the end of 5,9–6,9.
		mazeHeader.keyLocs[0] = new Vector2(4,4); // Keys
		mazeHeader.keyLocs[1] = new Vector2(5,9);
		mazeHeader.keyLocs[2] = new Vector2(0,4);
		
		// The patrol legs follow the segments 0,2–2,2, 2,2–2,6, 2,4–4,4, 4,4–4,6 and 1,6–6,6, in
		// that order.
		mazeHeader.patrolPositions[0] = new Vector2(0,2);
		mazeHeader.patrolPositions[1] = new Vector2(2,2);
		mazeHeader.patrolPositions[2] = new Vector2(2,4);
		mazeHeader.patrolPositions[3] = new Vector2(4,4);
		mazeHeader.patrolPositions[4] = new Vector2(4,6);
		mazeHeader.patrolPositions[5] = new Vector2(1,6);

		mazeHeader.FinishInitialization();
	}
}
