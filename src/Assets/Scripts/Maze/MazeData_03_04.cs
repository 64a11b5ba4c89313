/*
 * Loads one maze layout into the sibling MazeData_Header. Init calls StartInitialization and draws
 * segments into mazeGrid with MazeManager.MakeSegment. It then sets three traps, one door, three
 * keys and seven patrol points by fixed array index, and finishes with FinishInitialization. The
 * header's arrays must already exist with room for those indices, or the writes throw.
 */
using UnityEngine;

public class MazeData_03_04 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,3,1); // Door

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,0,1,0);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,0,0,5);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,1,5,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,1,5,5);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,3,6,3);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,3,3,3);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,1,5);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,5,6,5);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,5,6,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,5,4,7);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,6,7);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,5,1,7);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,0,9);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,9,6,9);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,3,3,5);

		// Each trap lies on a drawn segment: (3,4) on 3,3–3,5, (1,7) on 0,7–6,7, and (6,8) on
		// 6,5–6,9.
		mazeHeader.trapLocs[0] = new Vector2(3,4); // Traps
		mazeHeader.trapLocs[1] = new Vector2(1,7);
		mazeHeader.trapLocs[2] = new Vector2(6,8);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(6,3); // Keys
		mazeHeader.keyLocs[1] = new Vector2(1,9);
		mazeHeader.keyLocs[2] = new Vector2(1,0);
		
		// The route runs (0,3)→(3,3)→(3,5)→(6,5)→(6,7)→(4,7)→(4,6), and every leg lies along a
		// segment drawn above.
		mazeHeader.patrolPositions[0] = new Vector2(0,3);
		mazeHeader.patrolPositions[1] = new Vector2(3,3);
		mazeHeader.patrolPositions[2] = new Vector2(3,5);
		mazeHeader.patrolPositions[3] = new Vector2(6,5);
		mazeHeader.patrolPositions[4] = new Vector2(6,7);
		mazeHeader.patrolPositions[5] = new Vector2(4,7);
		mazeHeader.patrolPositions[6] = new Vector2(4,6);

		mazeHeader.FinishInitialization();
	}
}
