/*
 * Init fills the sibling MazeData_Header between StartInitialization and FinishInitialization with
 * three MakeSegment corridors, one key, one door and four patrol points.
 */
using UnityEngine;

public class MazeData_01_02 : MonoBehaviour
{
	private MazeData_Header mazeHeader;
	
	public void Init()
	{
		mazeHeader = (MazeData_Header)GetComponent("MazeData_Header");
		mazeHeader.StartInitialization();
		
		// Tutorial_02
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 3, 0, 3, 9);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 3, 3, 6, 3);
		MazeManager.MakeSegment (ref mazeHeader.mazeGrid, 0, 5, 3, 5);
		
		// (-1,-1) lies off every carved segment, so this trap slot names no corridor cell.
		mazeHeader.trapLocs[0] = new Vector2(-1,-1);
		
		// Key and door sit at open ends of the y=5 and x=3 segments.
		mazeHeader.keyLocs[0] = new Vector2(0,5);
		mazeHeader.doorLocs[0] = new Vector2(3,0);
		
		mazeHeader.patrolPositions[0] = new Vector2(1,5);
		mazeHeader.patrolPositions[1] = new Vector2(3,5);
		mazeHeader.patrolPositions[2] = new Vector2(3,3);
		mazeHeader.patrolPositions[3] = new Vector2(5,3);
		
		mazeHeader.FinishInitialization();
	}
}
