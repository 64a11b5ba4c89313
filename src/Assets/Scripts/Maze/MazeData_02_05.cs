/*
 * Configures one maze on the sibling MazeData_Header. Init calls StartInitialization and draws
 * segments into mazeGrid with MazeManager.MakeSegment. It then sets three traps, one door, three
 * keys and four patrol points, and finally calls FinishInitialization.
 */
using UnityEngine;

public class MazeData_02_05 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// doorLocs[0] below is set to (3,0), which is the far end of the segment 1,0–3,0 drawn
		// next.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,0,1,2); // Door
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,0,3,0);
	
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,2,4,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,2,4,2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,2,0,7);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,2,2,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,3,6,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,6,7);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,9,4,9);

		mazeHeader.trapLocs[0] = new Vector2(3,2); // Traps
		mazeHeader.trapLocs[1] = new Vector2(4,3);
		mazeHeader.trapLocs[2] = new Vector2(2,5);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(6,7); // Keys
		mazeHeader.keyLocs[1] = new Vector2(0,7);
		mazeHeader.keyLocs[2] = new Vector2(6,3);
		
		// The patrol points (4,2)→(2,2)→(2,7)→(4,7) follow the segments 0,2–4,2, 2,2–2,7 and
		// 0,7–6,7.
		mazeHeader.patrolPositions[0] = new Vector2(4,2);
		mazeHeader.patrolPositions[1] = new Vector2(2,2);
		mazeHeader.patrolPositions[2] = new Vector2(2,7);
		mazeHeader.patrolPositions[3] = new Vector2(4,7);
		
		
		
		mazeHeader.FinishInitialization();
	}
}
