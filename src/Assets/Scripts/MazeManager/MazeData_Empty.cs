/*
 * Lays only column x 3, from y 0 to y 9, into the header's grid, and sets no traps, keys, door or
 * patrol.
 */
using UnityEngine;

public class MazeData_Empty : MonoBehaviour {
	
	private MazeData_Header mazeHeader;
	
	public MazeData_Empty()
	{
	}
	
	public void Init() {
		mazeHeader = this.GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid, 3, 0, 3, 9);
		
		mazeHeader.FinishInitialization();
	}
}
