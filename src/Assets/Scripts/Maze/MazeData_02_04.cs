/*
 * Populates the MazeData_Header on the same GameObject with one maze. Init starts the header's
 * initialization and draws segments into mazeGrid through MazeManager.MakeSegment. It then records
 * trap, door and key coordinates plus five patrol points, and calls FinishInitialization as its
 * last step.
 */
using UnityEngine;

public class MazeData_02_04 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,3,1); // Door
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,3,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,0,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,2,2,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,1,2,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,3,4,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,4,6,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,8,6,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,4,2,4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,3,4,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,4,6,4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,8,3,9);
		
		// Traps (2,7) and (4,7) sit on the vertical segments 2,1–2,8 and 4,3–4,8.
		mazeHeader.trapLocs[0] = new Vector2(2,2); // Traps
		mazeHeader.trapLocs[1] = new Vector2(2,7);
		mazeHeader.trapLocs[2] = new Vector2(4,7);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(5,4); // Keys
		mazeHeader.keyLocs[1] = new Vector2(0,8);
		mazeHeader.keyLocs[2] = new Vector2(6,8);
		
		// The route walks (6,4)→(4,4)→(4,3)→(2,3)→(2,6), with each leg lying along 4,4–6,4,
		// 4,3–4,8, 2,3–4,3 and 2,1–2,8 in turn.
		mazeHeader.patrolPositions[0] = new Vector2(6,4);
		mazeHeader.patrolPositions[1] = new Vector2(4,4);
		mazeHeader.patrolPositions[2] = new Vector2(4,3);
		mazeHeader.patrolPositions[3] = new Vector2(2,3);
		mazeHeader.patrolPositions[4] = new Vector2(2,6);

		
		mazeHeader.FinishInitialization();
	}
}
