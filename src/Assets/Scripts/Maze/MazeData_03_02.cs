/*
 * Sets up one maze on the sibling MazeData_Header. After StartInitialization, Init draws segments
 * into mazeGrid with MazeManager.MakeSegment, assigns the trap, door, key and patrol coordinates,
 * and ends with FinishInitialization.
 */
using UnityEngine;

public class MazeData_03_02 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,4,0); // Door

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,0,4,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,1,6,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,1,6,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,2,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,0,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,1,2,7);
		
		// The rows at y=3, 5 and 7 each span x 2–6, joining the vertical segments at x=2 and x=6.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,3,6,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,5,6,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,7,6,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,7,5,9);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,9,3,9);
		
		mazeHeader.trapLocs[0] = new Vector2(6,4); // Traps
		mazeHeader.trapLocs[1] = new Vector2(4,5);
		mazeHeader.trapLocs[2] = new Vector2(2,6);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(6,6); // Keys
		mazeHeader.keyLocs[1] = new Vector2(5,9);
		mazeHeader.keyLocs[2] = new Vector2(3,5);
		
		// The route starts at (6,2) on 6,1–6,7 and follows that segment to (6,5). It then crosses
		// 2,5–6,5 to (2,5) and follows 2,1–2,7 to (2,1).
		mazeHeader.patrolPositions[0] = new Vector2(6,2);
		mazeHeader.patrolPositions[1] = new Vector2(6,5);
		mazeHeader.patrolPositions[2] = new Vector2(2,5);
		mazeHeader.patrolPositions[3] = new Vector2(2,1);

		mazeHeader.FinishInitialization();
	}
}
