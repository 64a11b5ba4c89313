/*
 * Builds one maze layout on the MazeData_Header component of the same GameObject. Init opens the
 * header with StartInitialization and passes its mazeGrid by reference to MazeManager.MakeSegment
 * once per segment, each call giving two (x,y) endpoints. It then fills the header's trap, door,
 * key and patrol arrays with fixed grid coordinates and closes with FinishInitialization. Init is
 * not a Unity message name, so another script has to call it.
 */
using UnityEngine;

public class MazeData_02_02 : MonoBehaviour
{
	MazeData_Header mazeHeader;
	public void Init ()
	{
		// GetComponent gives null when no MazeData_Header is attached, and the call below would
		// then throw a NullReferenceException.
		mazeHeader = GetComponent<MazeData_Header>();
		mazeHeader.StartInitialization();
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,0,6,0); // Door
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,0,2,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,0,6,2);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,2,1);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,1,0,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,2,6,2);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,3,2,3,3);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,5,2,5,5);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,3,3,3);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,3,2,5);

		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,6,5);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,5,0,9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,6,5,6,8);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,0,7,2,7);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,7,2,9);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,7,6,7);
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,4,7,4,9);
		
		MazeManager.MakeSegment(ref mazeHeader.mazeGrid,2,9,4,9);
		
		mazeHeader.trapLocs[0] = new Vector2(2,4); // Traps
		mazeHeader.trapLocs[1] = new Vector2(5,3);
		mazeHeader.trapLocs[2] = new Vector2(6,6);
		
		mazeHeader.doorLocs[0] = new Vector2(3,0); // Doors
		
		mazeHeader.keyLocs[0] = new Vector2(3,3); // Keys
		mazeHeader.keyLocs[1] = new Vector2(0,9);
		mazeHeader.keyLocs[2] = new Vector2(6,8);
		
		// Each patrol leg runs along a segment drawn above: for example, (5,0)→(6,0) lies on
		// 2,0–6,0 and (6,0)→(6,2) lies on 6,0–6,2.
		mazeHeader.patrolPositions[0] = new Vector2(5,0);
		mazeHeader.patrolPositions[1] = new Vector2(6,0);
		mazeHeader.patrolPositions[2] = new Vector2(6,2);
		mazeHeader.patrolPositions[3] = new Vector2(5,2);
		mazeHeader.patrolPositions[4] = new Vector2(5,5);
		mazeHeader.patrolPositions[5] = new Vector2(2,5);
		mazeHeader.patrolPositions[6] = new Vector2(2,3);
		mazeHeader.patrolPositions[7] = new Vector2(3,3);
		mazeHeader.patrolPositions[8] = new Vector2(3,2);
		
		
		mazeHeader.FinishInitialization();
	}
}
