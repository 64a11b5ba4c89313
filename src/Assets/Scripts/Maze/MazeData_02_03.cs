/*
 * Fills the MazeData_Header on the same GameObject with one maze layout. Segments are drawn into
 * its mazeGrid through MazeManager.MakeSegment, followed by three traps, one door, three keys and
 * eight patrol points. All of these are set between StartInitialization and FinishInitialization.
 */
using UnityEngine;

public class MazeData_02_03 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		// This door segment runs vertically from (3,0) to (3,1), and the point (3,0) stored in
		// doorLocs[0] below is its first endpoint.
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,0,3,1); // Door
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,1,6,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,1,1,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,3,4,4);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,3,6,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,1,6,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,4,3,6);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,6,4,8);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,4,4,4);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,3,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,6,4,6);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,1,8,6,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,8,3,9);
		
		mazeHeader.trapLocs[0] = new Vector2(1,4); // Traps
		mazeHeader.trapLocs[1] = new Vector2(5,1);
		mazeHeader.trapLocs[2] = new Vector2(6,4);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(1,1); // Keys
		mazeHeader.keyLocs[1] = new Vector2(0,5);
		mazeHeader.keyLocs[2] = new Vector2(6,6);
		
		// The eight points form a path whose consecutive legs share an x or y value, such as
		// (1,1)→(1,5) along 1,1–1,8 and (1,5)→(3,5) along 0,5–3,5. patrolPositions must have room
		// for index 7, or the last write throws.
		mazeHeader.patrolPositions[0] = new Vector2(1,1);
		mazeHeader.patrolPositions[1] = new Vector2(1,5);
		mazeHeader.patrolPositions[2] = new Vector2(3,5);
		mazeHeader.patrolPositions[3] = new Vector2(3,4);
		mazeHeader.patrolPositions[4] = new Vector2(4,4);
		mazeHeader.patrolPositions[5] = new Vector2(4,3);
		mazeHeader.patrolPositions[6] = new Vector2(6,3);
		mazeHeader.patrolPositions[7] = new Vector2(6,1);
		
		mazeHeader.FinishInitialization();
	}
}
