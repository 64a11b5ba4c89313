/*
 * Init fetches the sibling MazeData_Header, calls StartInitialization, carves corridors into its
 * mazeGrid with MazeManager.MakeSegment, sets traps, patrol points and a PINGPONG style, then
 * calls FinishInitialization, so every grid and position write falls between those two calls.
 */
using UnityEngine;

public class MazeData_01_01 : MonoBehaviour
{
	private MazeData_Header mazeHeader;
	
	public void Init()
	{
		mazeHeader = (MazeData_Header)GetComponent("MazeData_Header");
		mazeHeader.StartInitialization();
		
		// Tutorial_01
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 3, 0, 3, 3);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 1, 2, 3, 2);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 1, 2, 1, 7);		
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 3, 3, 4, 3);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 4, 3, 4, 7);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 1, 7, 4, 7);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 3, 7, 3, 9);
		
		// Each trap sits where two carved segments meet, e.g. (3,3) joins the x=3 and y=3 runs.
		mazeHeader.trapLocs[0] = new Vector2(1,2);		
		mazeHeader.trapLocs[1] = new Vector2(3,3);		
		mazeHeader.trapLocs[2] = new Vector2(4,7);
		
		mazeHeader.patrolPositions[0] = new Vector2(1,2);
		mazeHeader.patrolPositions[1] = new Vector2(1,7);
		mazeHeader.patrolPositions[2] = new Vector2(4,7);
		mazeHeader.patrolPositions[3] = new Vector2(4,3);
		mazeHeader.patrolPositions[4] = new Vector2(3,3);
		mazeHeader.patrolPositions[5] = new Vector2(3,2);
		mazeHeader.patrolStyle = MazeData_Header.PatrolStyle.PINGPONG;
		
		mazeHeader.FinishInitialization();
	}
}
