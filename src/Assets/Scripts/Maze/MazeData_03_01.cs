/*
 * Writes one maze layout into the MazeData_Header found on the same GameObject. Init places every
 * write between the header's StartInitialization and FinishInitialization calls. Segments go into
 * mazeGrid by reference through MazeManager.MakeSegment, and then fixed coordinates fill trapLocs,
 * doorLocs, keyLocs and patrolPositions.
 */
using UnityEngine;

public class MazeData_03_01 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		// If MazeData_Header is missing, GetComponent returns null and the next call throws.
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,5,0); // Door
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,0,5,4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,4,6,4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,4,6,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,2,5,2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,2,1,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,2,3,6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,3,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,6,4,6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,0,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,6,4,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,1,7);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,7,1,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,8,5,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,9,3,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,8,3,9);
		
		mazeHeader.trapLocs[0] = new Vector2(0,6); // Traps
		mazeHeader.trapLocs[1] = new Vector2(2,2);
		mazeHeader.trapLocs[2] = new Vector2(3,4);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		// Each key sits at the end of a segment: (6,5) ends 6,4–6,5, (0,7) ends 0,5–0,7, and (5,8)
		// ends 3,8–5,8.
		mazeHeader.keyLocs[0] = new Vector2(6,5); // Keys
		mazeHeader.keyLocs[1] = new Vector2(0,7);
		mazeHeader.keyLocs[2] = new Vector2(5,8);
		
		// There are five patrol points, and each leg lies on a drawn segment; for example,
		// (5,2)→(1,2) lies on 1,2–5,2 and (1,2)→(1,5) lies on 1,2–1,5.
		mazeHeader.patrolPositions[0] = new Vector2(5,2);
		mazeHeader.patrolPositions[1] = new Vector2(1,2);
		mazeHeader.patrolPositions[2] = new Vector2(1,5);
		mazeHeader.patrolPositions[3] = new Vector2(3,5);
		mazeHeader.patrolPositions[4] = new Vector2(3,3);

		mazeHeader.FinishInitialization();
	}
}
