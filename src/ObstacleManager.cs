/*
 * Keeps up to eight obstacles for the current maze (traps, a key, a door and a patrolling enemy)
 * in a fixed array of structs. NextMaze fills the array from the maze header's location lists, and
 * DrawObstacles draws it every frame. Update walks the patrol along a precomputed list of grid
 * cells, lays trail marks through the trail manager and tests the patrol's distance to the player.
 * Other code calls CheckBearTrap, CheckKey and CheckDoor with a grid cell; a consumed obstacle
 * keeps its type but gets an x of -1, which drawMe skips. Start must run first because it fetches
 * every reference and allocates the array.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
	public enum TrapType
	{
		/// <summary>
		/// AddObstacle treats the first slot of this type as free.
		/// </summary>
		NONE, // 0
		TRAP, // 1
		KEY, // 2
		DOOR, // 3
		PATROL // 4
	};

	/// <summary>
	/// Length of both obstacle arrays. The largest tier in NextMaze adds three traps, a door, a key
	/// and a patrol, which is six entries and fits.
	/// </summary>
	private int maxObstacles = 8;
	/// <summary>
	/// Capacity of patrolPath. All segments of one route together must produce no more cells than
	/// this.
	/// </summary>
	private int patrolPathMax = 50;
	/// <summary>
	/// Speed in grid cells per second. Update turns it into pixels per frame: with a box of 40 at
	/// 60 fps, 4.4 * 40 / 60 ≈ 2.93 pixels.
	/// </summary>
	private float patrolSpeed = 4.4f;
	public Texture2D obst_trap;
	public Texture2D obst_key;
	public Texture2D obst_door;
	
	/// <summary>
	/// drawMe subtracts this from y. DrawObstacles sets it to one maze height in pixels while it
	/// draws the current set during a transition, then resets it to 0 for the previous set.
	/// </summary>
	private int screenDif;
	private MazeData_Header mazeHeader;
	private MazeManager mazeManager;
	private PlayerManager playerManager;
	private TrailManager trailManager;
	private MultiSpriteSheetAnimator doorOpener;
	private Obstacles[] currentObstacles;
	/// <summary>
	/// Holds the set that NextMaze replaced, so it can still be drawn while the transition runs.
	/// </summary>
	private Obstacles[] previousObstacles;
	private SpriteSheetAnimator sa;
	/// <summary>
	/// Last facing given to sa. The facing checks compare against it, so the animation is only
	/// changed when the direction actually changes.
	/// </summary>
	private string thugDir;
	private RisingTextAndSimbols rtsKey;
	private RisingTextAndSimbols rtsTrap;
	private SpriteSheetAnimator saKey;
	
	/// <summary>
	/// gridLocation is the cell used for hit tests and drawLocation is the top-left pixel. An x of
	/// -1 in either marks the obstacle as consumed. Only the patrol uses targetGridLocation.
	/// </summary>
	public struct Obstacles
	{
		public TrapType type;
		public Vector2 gridLocation;
		public Vector2 targetGridLocation;
		public Vector2 drawLocation;
		public float distanceAhead;
		public float runSpeed;
		public bool captured;
		public bool escaped;
	};
	
	/// <summary>
	/// Holds patrolPathSize cells in walking order. patrolCurrentIndex is the cell the patrol is
	/// heading for, and patrolReversed is true while a non-looping route is walked back toward
	/// index 0.
	/// </summary>
	private Vector2[] patrolPath;
	private int patrolPathSize;
	private int patrolCurrentIndex;
	private bool patrolReversed;
	public AudioClip sound_patrol_caught;
	public AudioClip sound_trap_hit;
	public AudioClip sound_key_grabbed;
	/// <summary>
	/// The last two cells that received a trail mark, newest first. Comparing them with the next
	/// cell picks the trail style and the offsets.
	/// </summary>
	private Vector2 previousGridLocation;
	private Vector2 previousGridLocationII;
	private PopupManager popupManager;


	/// <summary>
	/// Appends every cell from start to end inclusive along one row or column, stepping by one in
	/// either direction. For example, (2,3) to (2,6) appends (2,3), (2,4), (2,5) and (2,6). A
	/// diagonal pair appends nothing, and so does an identical pair, because each branch needs a
	/// strict inequality. Adjacent segments share their joint cell, so the path holds that cell
	/// twice in a row.
	/// </summary>
	public void CreatePatrolSegment (int startX, int startY, int endX, int endY)
	{
		if (startX == endX && startY < endY) {
			for (int r = startY; r <= endY; r++) {
				patrolPath [patrolPathSize] = new Vector2 (startX, r);
				patrolPathSize++;
			}
		} else if (startX == endX && startY > endY) {
			for (int r = startY; r >= endY; r--) {
				patrolPath [patrolPathSize] = new Vector2 (startX, r);
				patrolPathSize++;
			}
		}

		if (startY == endY && startX < endX) {
			for (int r = startX; r <= endX; r++) {
				patrolPath [patrolPathSize] = new Vector2 (r, startY);
				patrolPathSize++;
			}
		} else if (startY == endY && startX > endX) {
			for (int r = startX; r >= endX; r--) {
				patrolPath [patrolPathSize] = new Vector2 (r, startY);
				patrolPathSize++;
			}
		}
	}
	
	
	private void CreatePatrolPath()
	{
		int r;

		// A negative x on the first waypoint means the maze has no patrol, and the existing path
		// is left untouched.
		if (mazeHeader.patrolPositions [0].x < 0)
			return;

		patrolPathSize = 0;
		patrolCurrentIndex = 0;
		patrolReversed = false;
		patrolPath = new Vector2[patrolPathMax];

		int lastPos = 0;
		// Each adjacent pair of valid waypoints becomes a segment, and lastPos ends on the second
		// cell of the last such pair. The loop reads index r+1 up to patrolPositionMax, so
		// patrolPositions must hold patrolPositionMax+1 entries.
		for (r = 0; r < mazeHeader.patrolPositionMax; r++) {
			if (mazeHeader.patrolPositions [r].x >= 0 && mazeHeader.patrolPositions [r + 1].x >= 0) {
				lastPos = r + 1;
				CreatePatrolSegment ((int)mazeHeader.patrolPositions [r].x, (int)mazeHeader.patrolPositions [r].y, (int)mazeHeader.patrolPositions [r + 1].x, (int)mazeHeader.patrolPositions [r + 1].y);
			} 
		}

		// The closing segment back to the first waypoint only adds cells when the last and first
		// waypoints share a row or column.
		if (mazeHeader.patrolStyle == MazeData_Header.PatrolStyle.LOOPING) {
			CreatePatrolSegment ((int)mazeHeader.patrolPositions [lastPos].x, (int)mazeHeader.patrolPositions [lastPos].y, (int)mazeHeader.patrolPositions [0].x, (int)mazeHeader.patrolPositions [0].y);
		}
	}
	
	/// <summary>
	/// Each object is found by name, and a missing object leaves its field null. All obstacle slots
	/// start as NONE.
	/// </summary>
	public void Start ()
	{
		// get references
		sa = GetComponent<SpriteSheetAnimator>();
		rtsKey = GetComponent<RisingTextAndSimbols> ();
		
		GameObject go = GameObject.Find("MazeManager");
		
		if (go != null)
		{
			mazeManager = go.GetComponent<MazeManager>();
			mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header >();
		}
		

		
		go = GameObject.Find("PlayerManager");
		
		if (go != null)
		{
			playerManager = go.GetComponent<PlayerManager>();
		}
		
		go = GameObject.Find ("TrailManager");
		
		if (go != null) {
			trailManager = go.GetComponent<TrailManager>();
		}
		
		go = GameObject.Find ("Trap");
		
		if (go != null) {
			rtsTrap = go.GetComponent<RisingTextAndSimbols>();
		}		
		
		
		go = GameObject.Find ("Door");
		
		if (go != null) {
			doorOpener = go.GetComponent<MultiSpriteSheetAnimator>();
		}
		
		go = GameObject.Find ("Key");
		
		if (go != null) {
			saKey = go.GetComponent<SpriteSheetAnimator>();
		}
		
		screenDif = 0;

		go = GameObject.Find ("Popups");
		
		if (go != null) {
			popupManager = go.GetComponent<PopupManager>();
		}

		currentObstacles = new Obstacles[maxObstacles];
		
		for (int r = 0; r < currentObstacles.Length; r++)
		{
			currentObstacles[r].type = TrapType.NONE;
		}

	}
	

	public void Update ()
	{ 		
		if (mazeManager.IsTransitioning())
			return;
		
		// The key animates before the pause checks, so it keeps moving while the game is paused,
		// waiting or in recap. Only a transition stops it.
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.KEY)
			{
				saKey.AnimateMe();
			}
		}


		if (mazeManager.IsPaused() || mazeManager.IsWaiting() || mazeManager.IsRecapped () || mazeManager.IsRecapReady())
			return;
		
		int r;
		Vector2 targetLocation;
		Vector2 offset;
		// Every patrol slot shares the single patrolPath and its index, so the code assumes one
		// patrol.
		for (r=0; r<currentObstacles.Length; r++)
		{
			if (currentObstacles[r].type == TrapType.PATROL)
			{
				sa.AnimateMe();
								
				// Converts the target cell to pixels with the same formula AddObstacle uses for
				// drawLocation.
				targetLocation = new Vector2(mazeHeader.xOffset + currentObstacles[r].targetGridLocation.x * mazeHeader.myBoxSize + 1, mazeHeader.yOffset + currentObstacles[r].targetGridLocation.y * mazeHeader.myBoxSize + 1);
								
				offset = targetLocation - currentObstacles[r].drawLocation;
				
				float distanceToTravel = Time.deltaTime * patrolSpeed * mazeHeader.myBoxSize;
				
				// Arrival is detected when the remaining distance is shorter than one frame's
				// step. Only the grid cell is snapped here; drawLocation carries on toward the
				// next target in later frames.
				if (offset.magnitude < distanceToTravel)
				{
					currentObstacles[r].gridLocation = currentObstacles[r].targetGridLocation;
					
					if (patrolReversed == false)
					{
						patrolCurrentIndex++;
						
						// Past the end, a looping route wraps to 0. A ping-pong route steps back
						// two and reverses: with a size of 10, the index reaches 10 and becomes 8.
						// Going backward, -1 becomes 1.
						if (patrolCurrentIndex >= patrolPathSize)
						{
							if (mazeHeader.patrolStyle == MazeData_Header.PatrolStyle.LOOPING)
							{
								patrolCurrentIndex = 0;
							}
							else
							{
								patrolCurrentIndex-=2;
								patrolReversed = !patrolReversed;
							}
						}
						
					}
					else
					{
						patrolCurrentIndex--;
						
						if (patrolCurrentIndex < 0)
						{
							patrolCurrentIndex+=2;
							patrolReversed = !patrolReversed;
						}
					}
					
					// add trail if corner or vertical-to-horizontal
					
					int offsetI = -1;
					// offsetI selects the cell just behind in the direction of travel. Adding
					// patrolPathSize before the modulo keeps the index non-negative when the
					// current index is 0.
					if (patrolReversed == true)
					{
						offsetI = 1;
					}
					
					// Duplicate joint cells fail this test, so a joint gets only one mark. The
					// style is Rightangle when x changed into the last mark and changes again to
					// the next cell, Corner when the same holds for y, and Straight otherwise,
					// which includes turns.
					if (patrolPath[patrolCurrentIndex] != patrolPath[(patrolCurrentIndex + offsetI + patrolPathSize) % patrolPathSize])
					{						
						bool offsetX=false;
						bool offsetY=false;
						int direction;
						
						if (previousGridLocation.x != previousGridLocationII.x && previousGridLocation.x != patrolPath[patrolCurrentIndex].x)
						{
							direction=(int)TrailStyles.Rightangle;
						}
						else if (previousGridLocation.y != previousGridLocationII.y && previousGridLocation.y != patrolPath[patrolCurrentIndex].y)
						{
							direction=(int)TrailStyles.Corner;
						}
						else
						{
							direction=(int)TrailStyles.Straight;
							
							// IF moving left and current left of previous -> offset trail to avoid lines
							
							if (previousGridLocationII.y < previousGridLocation.y || previousGridLocation.y > patrolPath[patrolCurrentIndex].y)
								offsetY = true;							
							if (previousGridLocationII.x < previousGridLocation.x || previousGridLocation.x > patrolPath[patrolCurrentIndex].x)
								offsetX = true;	
						}
						
                        // The mark goes on the cell just reached. targetGridLocation is only
                        // advanced below.
                        trailManager.AddTrailData(currentObstacles[r].targetGridLocation, currentObstacles[r].targetGridLocation,  TrailStyles.Patrol, direction, offsetX, offsetY, 0, patrolSpeed);
					
						previousGridLocationII = previousGridLocation;
						previousGridLocation = patrolPath[patrolCurrentIndex];
					}
					
					currentObstacles[r].targetGridLocation = patrolPath[patrolCurrentIndex];
					
					// Horizontal moves are checked first. Animation 2 is the side view, flipped
					// for east, 0 is north and 1 is south.
					if (currentObstacles[r].targetGridLocation.x > currentObstacles[r].gridLocation.x && thugDir != "east")
					{
						//set animation direction
						sa.changeAnimation(new int[] {2});
						sa.flipHorizontal(true);
						thugDir = "east";
					}
					else if (currentObstacles[r].targetGridLocation.x < currentObstacles[r].gridLocation.x && thugDir != "west")
					{
						//set animation direction
						sa.changeAnimation(new int[] {2});
						sa.flipHorizontal(false);
						thugDir = "west";
					}				
					// y is flipped
					else if (currentObstacles[r].targetGridLocation.y < currentObstacles[r].gridLocation.y && thugDir != "north")
					{
						//set animation direction
						sa.changeAnimation(new int[] {0});
						thugDir = "north";
					}
					else if (currentObstacles[r].targetGridLocation.y > currentObstacles[r].gridLocation.y && thugDir != "south")
					{
						//set animation direction
						sa.changeAnimation(new int[] {1});
						thugDir = "south";
					}
					
				}
				else
				{
					// Moves exactly one frame's distance along the normalized direction toward the
					// target.
					Vector2 tempScale;
					tempScale.x = distanceToTravel;
					tempScale.y = distanceToTravel;
					
					offset.Normalize();
					
					offset = Vector2.Scale(offset,tempScale);
			
					currentObstacles[r].drawLocation += offset;
				}
				
				// check for player-patrol collision
				Vector2 playerLoc = playerManager.GetDrawLocation();
				if (Vector2.Distance(playerLoc,currentObstacles[r].drawLocation) < mazeHeader.myBoxSize * 0.6f)
				{
					if (MobileHelper.FXEnabled()) {
						audio.PlayOneShot(sound_patrol_caught);
					}
					
					playerManager.PatrolCaughtPlayer();	
					rtsTrap.go(currentObstacles[r].drawLocation.x, currentObstacles[r].drawLocation.y, mazeHeader.myBoxSize);
		
				}				

			}
		}
	}
		
	
	/// <summary>
	/// During a transition both sets move by the transition offset, and the current set also sits
	/// one maze height further back, so the two mazes are drawn stacked. Outside a transition,
	/// drawing happens only while the game is playing, waiting or recap-ready.
	/// </summary>
	public void DrawObstacles()
	{
		if (mazeManager.IsTransitioning()) {
			screenDif = mazeHeader.maze_height * mazeHeader.myBoxSize;
		} else if (!mazeManager.IsPlaying() && !mazeManager.IsWaiting() && !mazeManager.IsRecapReady()) {
			return;
		}
		for (int i = 0; i < currentObstacles.Length; i++) {
			
			drawMe(currentObstacles[i].type, currentObstacles[i].drawLocation);
		}
		
		screenDif = 0;
		
		if (mazeManager.IsTransitioning()) {
			if (previousObstacles != null) {
				for (int i = 0; i < previousObstacles.Length; i++) {
					
					drawMe(previousObstacles[i].type, previousObstacles[i].drawLocation);
				}
			}
		}
	}
	
	private void drawMe (TrapType type, Vector2 placement)
	{
		// Skips consumed obstacles. Empty NONE slots sit at (0,0) and match no branch below.
		if (placement.x < 0)
			return;
		
		int loc = -screenDif;
		
		if (mazeManager.IsTransitioning()) {
			loc += (int)mazeManager.GetTransitionOffset();
		}
		
		if (type == TrapType.TRAP) {	
			// Traps and keys are drawn 2 pixels smaller than a box, which pairs with the +1 in
			// drawLocation so they sit inside the cell.
			Graphics.DrawTexture(new Rect(placement.x, placement.y + loc, mazeHeader.myBoxSize - 2, mazeHeader.myBoxSize - 2), obst_trap, MobileHelper.ToUVRect(new Rect(90,76,90,90), 256), 0, 0, 0, 0);
		} else if (type == TrapType.DOOR) {
			Graphics.DrawTexture(new Rect(placement.x, placement.y + loc, mazeHeader.myBoxSize, mazeHeader.myBoxSize), obst_door, MobileHelper.ToUVRect(new Rect(0,166,90,90), 256), 0, 0, 0, 0);
		} else if (type == TrapType.KEY) {
			saKey.showMe(placement.x, placement.y + loc, mazeHeader.myBoxSize - 2, mazeHeader.myBoxSize - 2);
		} else if (type == TrapType.PATROL) {
			// The patrol is drawn at 1.25 boxes, centred horizontally and raised. A box of 40
			// gives tS 50, offX 5 and offY 2.5.
			float tS = mazeHeader.myBoxSize * 1.25f;
			float offX = (tS-mazeHeader.myBoxSize) / 2;
			float offY = offX / 2;
			
			sa.showMe(placement.x - offX, placement.y + loc - offY, tS, tS);
		}
	}
	
	/// <summary>
	/// freshSet reads the header of the current maze; otherwise it reads the upcoming one. sets
	/// chooses the tier: 0 adds a door and key only when forced, and higher tiers add more traps
	/// and, from 4 on, the patrol. CreatePatrolPath must run before the PATROL obstacle is added,
	/// because AddObstacle reads patrolPath.
	/// </summary>
	public void NextMaze(bool freshSet, int screens, int sets, bool forced)
	{	
		if (freshSet) {
			mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();
		} else {
			mazeHeader = mazeManager.NextMaze.GetComponent<MazeData_Header>();
		}

		previousObstacles = currentObstacles;
		
		currentObstacles = new Obstacles[maxObstacles];
		
		for (int i=0; i<currentObstacles.Length; i++)
		{
			currentObstacles[i].type = TrapType.NONE;
		}
		
		if (sets == 0) {
			if (forced) {
				AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
				AddObstacle (mazeHeader.keyLocs[0], TrapType.KEY);
			}
		} else if (sets == 1) {
			popupManager.showTut(5);
			AddRandomObstacles (mazeHeader.trapLocs, 1, TrapType.TRAP);
		} else if (sets == 2) {
			AddRandomObstacles (mazeHeader.trapLocs, 1, TrapType.TRAP);
			AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
			AddRandomObstacles (mazeHeader.keyLocs, 1, TrapType.KEY);
		} else if (sets == 3) {
			AddRandomObstacles (mazeHeader.trapLocs, 2, TrapType.TRAP);
			AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
			AddRandomObstacles (mazeHeader.keyLocs, 1, TrapType.KEY);			
		} else if (sets == 4) {
			popupManager.showTut(6);
			AddRandomObstacles (mazeHeader.trapLocs, 1, TrapType.TRAP);
			CreatePatrolPath ();
			AddObstacle (mazeHeader.patrolPositions[0], TrapType.PATROL);
		} else if (sets == 5) {
			AddRandomObstacles (mazeHeader.trapLocs, 1, TrapType.TRAP);
			AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
			AddRandomObstacles (mazeHeader.keyLocs, 1, TrapType.KEY);			
			CreatePatrolPath ();
			AddObstacle (mazeHeader.patrolPositions[0], TrapType.PATROL);
		} else if (sets == 6) {
			AddRandomObstacles (mazeHeader.trapLocs, 2, TrapType.TRAP);
			AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
			AddRandomObstacles (mazeHeader.keyLocs, 1, TrapType.KEY);
			CreatePatrolPath ();
			AddObstacle (mazeHeader.patrolPositions[0], TrapType.PATROL);
		} else if (sets > 6) {
			AddRandomObstacles (mazeHeader.trapLocs, 3, TrapType.TRAP);
			AddObstacle (mazeHeader.doorLocs[0], TrapType.DOOR);
			AddRandomObstacles (mazeHeader.keyLocs, 1, TrapType.KEY);
			CreatePatrolPath ();
			AddObstacle (mazeHeader.patrolPositions[0], TrapType.PATROL);
		}
	}
	
	/// <summary>
	/// Counts entries with x &gt;= 0 but indexes source from 0, so valid entries must come first in
	/// the array. Indices are shuffled by swapping each with a random position, Random.Range's
	/// upper bound being exclusive. The first number of them are used. Asking for 2 traps with one
	/// valid entry places 1.
	/// </summary>
	public void AddRandomObstacles(Vector2[] source, int number, TrapType type)
	{
		int usedCount = 0;
		
		for (int i=0; i<source.Length; i++)
		{
			if (source[i].x >= 0)
				usedCount++;
		}
		
		if (usedCount == 0)
			return;
		
		int[] usedEntry = new int[usedCount];
		
		for (int i=0; i<usedEntry.Length; i++)
			usedEntry[i] = i;
		
		for (int i=0; i<usedEntry.Length; i++)
		{
			int r = Random.Range(0,usedEntry.Length);
			
			int h = usedEntry[i];
			usedEntry[i] = usedEntry[r];
			usedEntry[r] = h;
		}
		
		if (number > usedCount)
			number = usedCount;
		
		for (int i=0; i<number; i++)
		{
			AddObstacle(source[usedEntry[i]], type);	
		}
	}
		
	/// <summary>
	/// Takes the first NONE slot. If none is free, slot stays 0 and slot 0 is overwritten.
	/// </summary>
	public void AddObstacle(Vector2 location, TrapType type)
	{
		int slot = 0;
		
		for (int z=0; z<currentObstacles.Length; z++)
		{
			if (currentObstacles[z].type == TrapType.NONE)
			{
				slot = z;
				break;
			}
		}
		
		currentObstacles[slot].type = type;
		
		// The location argument is ignored and the patrol starts from the path. Trail history is
		// seeded with cells 1 and 2, then marks are laid for four distinct cells. A cell equal to
		// its predecessor is skipped, and i-- keeps the count at four. The path must be long
		// enough for these reads.
		if (type == TrapType.PATROL) {
			
			patrolCurrentIndex = 0;
			
			previousGridLocation = patrolPath[patrolCurrentIndex + 1];
			previousGridLocationII = patrolPath[patrolCurrentIndex + 2];
					
			print(" ");
			for (int i=0; i<4; i++) {
				
				if (patrolCurrentIndex != 0 && patrolPath[patrolCurrentIndex] == patrolPath[patrolCurrentIndex-1]) {
					patrolCurrentIndex++;
					i--;
				} else 
				{
				
				bool offsetX=false;
				bool offsetY=false;
				int direction;
				
				if (previousGridLocation.x != previousGridLocationII.x && previousGridLocation.x != patrolPath[patrolCurrentIndex].x)
				{
					direction=(int)TrailStyles.Rightangle;
				}
				else if (previousGridLocation.y != previousGridLocationII.y && previousGridLocation.y != patrolPath[patrolCurrentIndex].y)
				{
					direction=(int)TrailStyles.Corner;
				}
				else
				{
					direction=(int)TrailStyles.Straight;
					
					// IF moving left and current left of previous -> offset trail to avoid lines
					
					if (previousGridLocationII.y < previousGridLocation.y || previousGridLocation.y > patrolPath[patrolCurrentIndex].y)
						offsetY = true;							
					if (previousGridLocationII.x < previousGridLocation.x || previousGridLocation.x > patrolPath[patrolCurrentIndex].x)
						offsetX = true;	
				}
				
                    trailManager.AddTrailData(previousGridLocation, previousGridLocation, TrailStyles.Patrol, direction, offsetX, offsetY, 0, patrolSpeed);
					
					previousGridLocationII = previousGridLocation;
					previousGridLocation = patrolPath[patrolCurrentIndex];
					
					patrolCurrentIndex++;
				}
			}
			
			
			// The loop leaves the index one past the fourth processed cell, so the patrol stands
			// on that cell. Facing comes from its predecessor, and target equals position, so the
			// first Update arrives at once and advances.
			patrolCurrentIndex--;
			if (patrolPath[patrolCurrentIndex].x > patrolPath[patrolCurrentIndex-1].x)
			{
				//set animation direction
				sa.changeAnimation(new int[] {2});
				sa.flipHorizontal(true);
				thugDir = "east";			
			}
			else if (patrolPath[patrolCurrentIndex].x < patrolPath[patrolCurrentIndex-1].x)
			{
				//set animation direction
				sa.changeAnimation(new int[] {2});
				sa.flipHorizontal(false);
				thugDir = "west";
			}				
			// y is flipped
			else if (patrolPath[patrolCurrentIndex].y < patrolPath[patrolCurrentIndex-1].y)
			{
				//set animation direction
				sa.changeAnimation(new int[] {0});
				thugDir = "north";
			}
			else if (patrolPath[patrolCurrentIndex].y > patrolPath[patrolCurrentIndex-1].y)
			{
				//set animation direction
				sa.changeAnimation(new int[] {1});
				thugDir = "south";
			}
			
			currentObstacles[slot].gridLocation = patrolPath[patrolCurrentIndex];
			currentObstacles[slot].targetGridLocation = patrolPath[patrolCurrentIndex];
			
			
		} else {
			currentObstacles[slot].gridLocation = location;
		}
		
		// Worked example: xOffset 10, box 40 and cell (3,2) give x = 10 + 120 + 1 = 131 and y =
		// yOffset + 81.
		Vector2 drawLocation = new Vector2(0,0);
		drawLocation.x = mazeHeader.xOffset + currentObstacles[slot].gridLocation.x * mazeHeader.myBoxSize + 1;
		
		drawLocation.y = mazeHeader.yOffset + currentObstacles[slot].gridLocation.y * mazeHeader.myBoxSize + 1;
		
		currentObstacles[slot].drawLocation = drawLocation;
	}
	
	/// <summary>
	/// Grid cells are compared exactly. A hit trap gets x = -1, so it cannot trigger again and is
	/// no longer drawn.
	/// </summary>
	public bool CheckBearTrap (Vector2 space)
	{
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.TRAP)
			{
				if (space == currentObstacles[i].gridLocation) {
					rtsTrap.go( currentObstacles[i].drawLocation.x, currentObstacles[i].drawLocation.y, mazeHeader.myBoxSize);
					
					currentObstacles[i].gridLocation.x = -1;
					currentObstacles[i].drawLocation.x = -1;
					
					
					if (MobileHelper.FXEnabled()) {
						audio.PlayOneShot(sound_trap_hit);
					}					
					
					return true;
				}
				
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same as the trap check, but for the key and its own rising symbol and sound.
	/// </summary>
	public bool CheckKey (Vector2 space)
	{
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.KEY)
			{
				if (space == currentObstacles[i].gridLocation) {
					rtsKey.go( currentObstacles[i].drawLocation.x, currentObstacles[i].drawLocation.y, mazeHeader.myBoxSize);
					
					currentObstacles[i].gridLocation.x = -1;
					currentObstacles[i].drawLocation.x = -1;
					
					if (MobileHelper.FXEnabled()) {
						audio.PlayOneShot(sound_key_grabbed);
					}						
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Only reports the door; it stays in place until UnlockDoor or ForceUnlockDoor clears it.
	/// </summary>
	public bool CheckDoor (Vector2 space)
	{
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.DOOR)
			{
				if (space == currentObstacles[i].gridLocation) {												
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Clears the door on the given cell; if none matches, nothing changes apart from the printed
	/// message.
	/// </summary>
	public void UnlockDoor (Vector2 space)
	{
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.DOOR)
			{
				if (space == currentObstacles[i].gridLocation) {
					currentObstacles[i].gridLocation.x = -1;
					currentObstacles[i].drawLocation.x = -1;					
					return;
				}					
			}
		}
		
		print("BAD UNLOCK");
	}
	
	/// <summary>
	/// Opens the first DOOR slot whatever its location, plays the opening animation at its pixel
	/// position and hides tutorial 2.
	/// </summary>
	public void ForceUnlockDoor ()
	{
		for (int i=0; i<currentObstacles.Length; i++)
		{
			if (currentObstacles[i].type == TrapType.DOOR)
			{
				doorOpener.poof(currentObstacles[i].drawLocation.x, currentObstacles[i].drawLocation.y, mazeHeader.myBoxSize - 2, mazeHeader.myBoxSize - 2, 0, false, false);
				popupManager.tutDown(2);
				currentObstacles[i].gridLocation.x = -1;
				currentObstacles[i].drawLocation.x = -1;	
				return;
				
			}
		}
	}
}
