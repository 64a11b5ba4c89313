/*
 * Runs the chase of a fixed set of prisoners across a run of mazes, with one prisoner as the
 * target at a time. Each prisoner has a distance ahead that grows with its run speed.
 * StartPrisoners or NextMaze activates whichever waiting prisoner falls within the length of the
 * maze now in play. Update then moves the active prisoner cell by cell along moves chosen by the
 * maze header until it reaches the end cell, laying trail pieces through TrailManager and testing
 * for capture against the player's draw position.
 */
using UnityEngine;

public class PrisonerManager : MonoBehaviour {

	private MazeManager		mazeManager;
	private MazeData_Header	mazeHeader;
	private PlayerManager	playerManager;
	private TrailManager	trailManager;
	
	/// <summary>
	/// Entries are structs, so the code changes them in place through prisoners[i]; copying one to
	/// a local and editing it would leave the array unchanged.
	/// </summary>
	private PrisonerData[]	prisoners;
	/// <summary>
	/// Only a capture advances this index, and once it reaches PRISONER_COUNT Update returns before
	/// doing anything.
	/// </summary>
	private int 			currentTargetIndex;
	
	public	Texture2D	enemyTexture;
	
	/// <summary>
	/// Stays false from ResetPrisoners until StartPrisoners, and while it is false both Update and
	/// DrawPrisoners return at once.
	/// </summary>
	private bool		escaping		= false;
	/// <summary>
	/// Set by a capture and cleared by NextMaze or ResetPrisoners; while it is set, no further
	/// capture is counted and IsCurrentPrisonerOnScreen reports false.
	/// </summary>
	private bool		justCaptured	= false;
	/// <summary>
	/// The countdown runs in frames; after each puff it is reset to a random count from dustDelay
	/// up to 9, because the integer Random.Range leaves out its upper bound.
	/// </summary>
	private int			dustDelay		= 2;
	private int			currentDustDelay= 2;
	
	/// <summary>
	/// sa animates the ordinary prisoners, and bSa, taken from the PrisonerBoss object, animates
	/// the one at index 4; Update and DrawPrisoners choose between them the same way.
	/// </summary>
	private SpriteSheetAnimator sa;
	private SpriteSheetAnimator bSa;
	/// <summary>
	/// Holds the last facing given to the animator, so steering calls changeAnimation only when the
	/// facing really changes, since changeAnimation restarts the loop at its first frame.
	/// </summary>
	private string			spriteDir;
	
	private RisingTextAndSimbols	rts;
	
	public static int 		PRISONER_COUNT 	= 5;
	
	/// <summary>
	/// Holds the cell the current prisoner left on its last step; drawTrail compares it with the
	/// current and next cells to choose the trail piece.
	/// </summary>
	private Vector2			previousGridLocation;
	private Vector2			previousGridLocationII;
	
	/// <summary>
	/// NextMaze uses this to size a hint trail when no prisoner appears on the new maze.
	/// </summary>
	public	int				trailLength 	= 15;
	
	public	AudioClip		sound_capture;
	public	AudioClip		sound_prisoner_spotted;
	
	// Use this for initialization
	void Start () {
		// Collaborators are looked up by object name; a missing object leaves its field null.
		GameObject gameobj = GameObject.Find("MazeManager");
		if(gameobj != null)
		{
			mazeManager = gameobj.GetComponent<MazeManager>();
		}
		gameobj = GameObject.Find("PlayerManager");
		if(gameobj != null)
		{
			playerManager = gameobj.GetComponent<PlayerManager>();
		}
		gameobj = GameObject.Find("TrailManager");
		if(gameobj != null)
		{
			trailManager = gameobj.GetComponent<TrailManager>();
		}
		
		sa =    gameObject.GetComponent<SpriteSheetAnimator>();
		gameobj = GameObject.Find("PrisonerBoss");
		if(gameobj != null)
		{
			bSa = gameobj.GetComponent<SpriteSheetAnimator>();
		}
		rts =   gameObject.GetComponent<RisingTextAndSimbols>();
		
		// ResetPrisoners fills indices 0 to 4 directly, so PRISONER_COUNT must be at least 5 when
		// this array is created.
		prisoners = new PrisonerData[PRISONER_COUNT];
		
		ResetPrisoners(0);
	}
	
	/// <summary>
	/// Puts every prisoner back into waiting: each later prisoner starts further ahead and runs
	/// faster. All are flagged escaped, so none is drawn until StartPrisoners or NextMaze activates
	/// one.
	/// </summary>
	public void ResetPrisoners(int iteration)
	{
		prisoners[0].distanceAhead = 10;
		prisoners[0].runSpeed = 5f;
		
		prisoners[1].distanceAhead = 30;
		prisoners[1].runSpeed = 5.2f;
		
		prisoners[2].distanceAhead = 50;
		prisoners[2].runSpeed = 5.5f;
		
		prisoners[3].distanceAhead = 70;
		prisoners[3].runSpeed = 5.9f;
		
		prisoners[4].distanceAhead = 90;
		prisoners[4].runSpeed = 6.4f;
		
		for(int i=0;i<PRISONER_COUNT;i++)
		{	
			prisoners[i].escaped 			= true;
			prisoners[i].captured 			= false;
			prisoners[i].gridLocation.x 	= -1;
			prisoners[i].gridLocation.y 	= -1;
			prisoners[i].targetGridLocation.x 	= -1;
			prisoners[i].targetGridLocation.y 	= -1;
			prisoners[i].announced				= false;
		}					
		currentTargetIndex 					= 0;
		escaping							= false;
		justCaptured						= false;
	}
	
	// Update is called once per frame
	void Update () {
		SpriteSheetAnimator s;
		// The boss animator is chosen before the early returns, so the spawn code below can steer
		// it as well.
		if(currentTargetIndex == 4)
		{
			s = bSa;
		}
		else
		{
			s = sa;
		}
		
		if(escaping == false)
		{
			return;
		}
		
		if(currentTargetIndex >= PRISONER_COUNT)
		{
			return;
		}
		
		// The spawn step runs once, when the current prisoner has just been activated but not yet
		// placed, and it runs even while paused because the pause check comes after it. A negative
		// distance ahead is clamped to 0 before a spawn cell is requested.
		if( (prisoners[currentTargetIndex].escaped == false) && 
			(prisoners[currentTargetIndex].gridLocation.x == -1))
		{
			// Find a place
			
			prisoners[currentTargetIndex].gridLocation = mazeHeader.FindAISpawn( Mathf.Max(0,(int)prisoners[currentTargetIndex].distanceAhead), true);
			
			// The draw position is the cell's pixel origin plus 1; for example, xOffset 20, cell x
			// 3 and box 40 give 20 + 120 + 1 = 141. Later movement aims at the same +1 point of
			// each cell.
			prisoners[currentTargetIndex].drawLocation.x = ((mazeHeader.xOffset + (prisoners[currentTargetIndex].gridLocation.x * mazeHeader.myBoxSize))+1);
			prisoners[currentTargetIndex].drawLocation.y = ((mazeHeader.yOffset + (prisoners[currentTargetIndex].gridLocation.y * mazeHeader.myBoxSize))+1);
			// This first move only sets the facing and is passed to CreateTrailTowardsStart with
			// the spawn cell, a length of 20 and the run speed; it is not stored as the target,
			// which is picked again below.
			Vector2 firstTarget = mazeHeader.FindValidAIMove(prisoners[currentTargetIndex].gridLocation);
			
			mazeManager.CreateTrailTowardsStart(	(int)firstTarget.x, 
													(int)firstTarget.y,
													(int)prisoners[currentTargetIndex].gridLocation.x,
													(int)prisoners[currentTargetIndex].gridLocation.y,
													20, 
													prisoners[currentTargetIndex].runSpeed );
			
			// Vertical checks run before horizontal ones, so a move that differs on both axes ends
			// up facing east or west. Animation 0 faces north (smaller y), 1 faces south, and 2
			// serves both sides, with east drawn mirrored.
			if(firstTarget.y < prisoners[currentTargetIndex].gridLocation.y)
			{
				s.changeAnimation(0);
				spriteDir = "north";
			}
			else if(firstTarget.y > prisoners[currentTargetIndex].gridLocation.y)
			{
				s.changeAnimation(1);
				spriteDir = "south";
			}

			
			if(firstTarget.x > prisoners[currentTargetIndex].gridLocation.x )
			{
				s.changeAnimation(2);
				s.flipHorizontal(true);
				spriteDir = "east";
			}
			else if(firstTarget.x < prisoners[currentTargetIndex].gridLocation.x)
			{
				s.changeAnimation(2);
				s.flipHorizontal(false);
				spriteDir = "west";
			}
		}	
		
		//is paused return
		if(mazeManager.IsPlaying() == false)
		{
			return;
		}
		
		// Every prisoner's distance grows while play runs, including the waiting ones and those
		// already captured, so a waiting prisoner pulls further ahead the longer a maze takes.
		for(int i=0;i<PRISONER_COUNT;i++)
		{
			prisoners[i].distanceAhead += (prisoners[i].runSpeed * Time.deltaTime);
		}
		
		//-------------------------------
		// Move toward target
		if(prisoners[currentTargetIndex].escaped == false)
		{
			currentDustDelay--;
			if(currentDustDelay==0)
			{
				currentDustDelay = UnityEngine.Random.Range(dustDelay, 10);
				trailManager.dusty1.poof(prisoners[currentTargetIndex].drawLocation.x, 
										 prisoners[currentTargetIndex].drawLocation.y, 
										 mazeHeader.myBoxSize, 
										 mazeHeader.myBoxSize, 0, false, false);
			}

			
			// A target of -1 means the prisoner has just spawned, so a first target is chosen here
			// and the draw position is re-anchored to the spawn cell.
			if(prisoners[currentTargetIndex].targetGridLocation.x == -1)
			{
				prisoners[currentTargetIndex].targetGridLocation = mazeHeader.FindValidAIMove(prisoners[currentTargetIndex].gridLocation);		
				
				prisoners[currentTargetIndex].drawLocation.x = ((mazeHeader.xOffset + (prisoners[currentTargetIndex].gridLocation.x * mazeHeader.myBoxSize))+1);
				prisoners[currentTargetIndex].drawLocation.y = ((mazeHeader.yOffset + (prisoners[currentTargetIndex].gridLocation.y * mazeHeader.myBoxSize))+1);

				if(prisoners[currentTargetIndex].targetGridLocation.y < prisoners[currentTargetIndex].gridLocation.y && spriteDir != "north")
				{
					s.changeAnimation(0);
					spriteDir = "north";
				}
				else if(prisoners[currentTargetIndex].targetGridLocation.y > prisoners[currentTargetIndex].gridLocation.y && spriteDir != "south")
				{
					s.changeAnimation(1);
					spriteDir = "south";					
				}

				if(prisoners[currentTargetIndex].targetGridLocation.x > prisoners[currentTargetIndex].gridLocation.x && spriteDir != "east")
				{
					s.changeAnimation(2);
					s.flipHorizontal(true);
					spriteDir = "east";
				}
				else if(prisoners[currentTargetIndex].targetGridLocation.x < prisoners[currentTargetIndex].gridLocation.x && spriteDir != "west" )
				{
					s.changeAnimation(2);
					s.flipHorizontal(false);
					spriteDir = "west";
				}				
			}
			
			
			// diff is the pixel vector from the current draw position to the +1 point of the
			// target cell.
			Vector2 diff = new Vector2(0,0);
			
			diff.x = (mazeHeader.xOffset + (prisoners[currentTargetIndex].targetGridLocation.x * mazeHeader.myBoxSize) + 1);
			diff.y = (mazeHeader.yOffset + (prisoners[currentTargetIndex].targetGridLocation.y * mazeHeader.myBoxSize) + 1);
			diff -= prisoners[currentTargetIndex].drawLocation;
						
			// This is the step length in pixels for this frame, so runSpeed is in cells per
			// second; for example, speed 5, box 40 and a 0.02 s frame give a step of 4 pixels.
			float movement = (Time.deltaTime * prisoners[currentTargetIndex].runSpeed * mazeHeader.myBoxSize );
			
			// On arrival the grid cell jumps to the target while the draw position stays where it
			// is, so the gap left over, which is smaller than one step, carries into the diff of
			// the next leg.
			if( diff.magnitude < movement )
			{
				// Saved before it is overwritten, so drawTrail can tell whether the prisoner
				// entered this cell horizontally or vertically.
				previousGridLocation = prisoners[currentTargetIndex].gridLocation;
				prisoners[currentTargetIndex].gridLocation = prisoners[currentTargetIndex].targetGridLocation;

				//check Loss
				if(CheckForCapture())
				{
				}
				//Check Win				
				else if(	prisoners[currentTargetIndex].gridLocation.x == (mazeHeader.xEnd) &&
					prisoners[currentTargetIndex].gridLocation.y == (mazeHeader.yEnd) )
				{
					// Moving the target one row up before drawTrail gives the exit cell a piece
					// leading upward. The prisoner then leaves play, with its grid reset to -1 and
					// its draw position moved to -100.
					prisoners[currentTargetIndex].targetGridLocation.y--;
					drawTrail();
					prisoners[currentTargetIndex].escaped 			= true;
					prisoners[currentTargetIndex].gridLocation.x 	= -1;
					prisoners[currentTargetIndex].gridLocation.y 	= -1;	
					prisoners[currentTargetIndex].drawLocation.x 	= -100;
					prisoners[currentTargetIndex].drawLocation.y 	= -100;
					prisoners[currentTargetIndex].targetGridLocation.x 	= -1;
					prisoners[currentTargetIndex].targetGridLocation.y 	= -1;
				}
				else
				{
					//Draw Trail
					prisoners[currentTargetIndex].targetGridLocation = mazeHeader.FindValidAIMove(prisoners[currentTargetIndex].gridLocation);
					if(prisoners[currentTargetIndex].targetGridLocation.y < prisoners[currentTargetIndex].gridLocation.y && spriteDir != "north")
					{
						s.changeAnimation(0);
						spriteDir = "north";
					}
					else if(prisoners[currentTargetIndex].targetGridLocation.y > prisoners[currentTargetIndex].gridLocation.y && spriteDir != "south")
					{
						s.changeAnimation(1);
						spriteDir = "south";
					}
					
					if(prisoners[currentTargetIndex].targetGridLocation.x > prisoners[currentTargetIndex].gridLocation.x && spriteDir != "east")
					{
						s.changeAnimation(2);
						s.flipHorizontal(true);
						spriteDir = "east";
					}
					else if(prisoners[currentTargetIndex].targetGridLocation.x < prisoners[currentTargetIndex].gridLocation.x &&
							spriteDir != "west" )
					{
						s.changeAnimation(2);
						s.flipHorizontal(false);
						spriteDir = "west";
					}			
					
					// Lays the piece for the cell just reached, shaped by where the prisoner came
					// from and where it goes next.
					drawTrail();
				}
			}
			else
			{
				// Otherwise the prisoner moves one full step along the unit direction; scaling by
				// equal components is the same as multiplying by movement. Testing for capture
				// here as well catches a player who stands between cells.
				Vector2 movementValue = new Vector2(movement,movement);
				diff.Normalize();
				diff = Vector2.Scale(diff,movementValue);
				prisoners[currentTargetIndex].drawLocation += diff;
				CheckForCapture();
			}
			
			
			// The animation advances only on frames when the active prisoner moves.
			s.AnimateMe();
		}
	}
	
	/// <summary>
	/// Picks the trail sprite for the current cell. Sprite 2 is used when the prisoner both entered
	/// and leaves horizontally, sprite 3 when it entered and leaves vertically, and sprite 1 for a
	/// turn. A turn is mirrored vertically when it touches the north side and horizontally when it
	/// touches the west side; for example, entering from the west and leaving north flips both
	/// ways.
	/// </summary>
	void drawTrail()
	{
		TrailStyles style = TrailStyles.Prisoner;
		int spriteNum;
		bool flipH = false;
		bool flipV = false;
		if(prisoners[currentTargetIndex].gridLocation.x != prisoners[currentTargetIndex].targetGridLocation.x &&
		   prisoners[currentTargetIndex].gridLocation.x != previousGridLocation.x)
		{
			spriteNum = (int)TrailStyles.Rightangle;
		}
		else if(prisoners[currentTargetIndex].gridLocation.y != prisoners[currentTargetIndex].targetGridLocation.y &&
				prisoners[currentTargetIndex].gridLocation.y != previousGridLocation.y)
		{
			spriteNum = (int)TrailStyles.Corner;
		}
		else
		{
			spriteNum = (int)TrailStyles.Straight;
			if(previousGridLocation.y < prisoners[currentTargetIndex].gridLocation.y ||
				prisoners[currentTargetIndex].gridLocation.y > prisoners[currentTargetIndex].targetGridLocation.y)
			{
				flipV = true;
			}
			if(previousGridLocation.x < prisoners[currentTargetIndex].gridLocation.x ||
				prisoners[currentTargetIndex].gridLocation.x > prisoners[currentTargetIndex].targetGridLocation.x)
			{
				flipH = true;
			}			
		}
		
		// Distance 0 makes TrailManager keep the full prisoner fade time.
		trailManager.AddTrailData( 	prisoners[currentTargetIndex].gridLocation,
			prisoners[currentTargetIndex].targetGridLocation, 
			style, spriteNum, flipH, flipV,
			0,
			prisoners[currentTargetIndex].runSpeed);
		
	}
	
	/// <summary>
	/// Draws every prisoner that is neither captured nor escaped with a single animator, so all of
	/// them share its current frame and facing.
	/// </summary>
	public void DrawPrisoners()
	{
		SpriteSheetAnimator s;
		if(currentTargetIndex == 4)
		{
			s = bSa;
		}
		else
		{
			s = sa;
		}
		
		if(escaping == false)
		{
			return;
		}
		
		// During a maze transition, drawing shifts by the transition offset minus the screen
		// height plus the header height, the same shift TrailManager.DrawTrails applies, so
		// prisoner and trail stay aligned.
		int transitionOffset= 0;
		if(mazeManager.IsTransitioning())
		{
			transitionOffset = (int)mazeManager.GetTransitionOffset();
			transitionOffset -= mazeManager.targetScreenHeight;
			transitionOffset += mazeManager.headerHeight;
		}
		
		for(int i=0; i< PRISONER_COUNT; i++)
		{
			// The sprite is 1.25 times the cell size, centred horizontally but raised by only a
			// quarter of the extra, so it overhangs downward; box 40 gives size 50, an x shift of
			// 5 and a y shift of 2.5.
			float boxSize = mazeHeader.myBoxSize;
			boxSize *= 1.25f;
			float positionOffsetX = (boxSize - mazeHeader.myBoxSize) / 2;
			float positionOffsetY = (positionOffsetX / 2);
			
			if( (prisoners[i].captured == false) && (prisoners[i].escaped == false) )
			{
				s.showMe(prisoners[i].drawLocation.x - positionOffsetX, 
					transitionOffset + prisoners[i].drawLocation.y - positionOffsetY,
					boxSize, boxSize );
			}

		}
	}
	
	/// <summary>
	/// On the very first call the header comes from the next maze, otherwise from the current one.
	/// The current prisoner is activated only if its distance ahead is under that maze's length,
	/// while escaping is set either way.
	/// </summary>
	public void StartPrisoners(bool veryFirstTime)
	{
		if(veryFirstTime)
		{
			mazeHeader = mazeManager.NextMaze.GetComponent<MazeData_Header>();
		}
		else
		{
			mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();
		}
		
		if(prisoners[currentTargetIndex].distanceAhead < mazeHeader.GetMazeLength())
		{
			prisoners[currentTargetIndex].escaped = false;
			AnnouncePrisonerIfNew();
		}
		escaping = true;		
	}
	
	// returns if the prisoner is on screen
	public bool IsCurrentPrisonerOnScreen()
	{
		if(escaping == false)
		{
			return false;
		}
		
		// From a capture until NextMaze this returns false, even though the index has already
		// moved to the next prisoner.
		if(justCaptured == true)
		{
			return false;
		}
		
		if( (prisoners[currentTargetIndex].captured == false) && (prisoners[currentTargetIndex].escaped == false) )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A capture needs the player's draw position to be within 0.6 of a cell of the prisoner's, for
	/// example under 24 pixels with 40-pixel cells, and the prisoner must have been placed. On
	/// success it notifies MazeManager, advances the index and shows the effect 20 pixels above the
	/// captured prisoner, which it reads through index-1.
	/// </summary>
	public bool CheckForCapture()
	{
		Vector2 playerLocation = playerManager.GetDrawLocation();
		float dist = Vector2.Distance( playerLocation, prisoners[currentTargetIndex].drawLocation);
		
		if(		justCaptured == false && 
				prisoners[currentTargetIndex].captured == false &&
				prisoners[currentTargetIndex].escaped == false &&
				dist < (mazeHeader.myBoxSize * 0.6f) &&
				prisoners[currentTargetIndex].gridLocation.x != -1	)
		{
			prisoners[currentTargetIndex].captured 			= true;
			prisoners[currentTargetIndex].escaped 			= false;
			
			mazeManager.PrisonerCaptured();
			
			currentTargetIndex++;
			justCaptured				= true;
			
			rts.go(	prisoners[currentTargetIndex-1].drawLocation.x,
					prisoners[currentTargetIndex-1].drawLocation.y - 20	,
					mazeHeader.myBoxSize);
			
			if(MobileHelper.FXEnabled())
			{
				audio.PlayOneShot(sound_capture);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Every prisoner still waiting has the length of the maze just left taken off its distance
	/// ahead. The first one whose remainder is under the new maze's length is activated; for
	/// example, 70 after a 40-long maze leaves 30, which is activated if the new maze is longer
	/// than 30.
	/// </summary>
	public void NextMaze()
	{
		mazeHeader = mazeManager.NextMaze.GetComponent<MazeData_Header>();
		MazeData_Header currentHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();
		
		justCaptured = false;
		
		bool bFoundNext = false;
		int iFirstUncapturedIndex = -1;
		
		for(int i = 0; i < PRISONER_COUNT; i++)
		{
			if( prisoners[i].captured == false && prisoners[i].escaped == true)
			{
				if( iFirstUncapturedIndex == -1 )
				{
					iFirstUncapturedIndex = i;
				}
				prisoners[i].distanceAhead -= currentHeader.GetMazeLength();
				
				
				if(prisoners[i].distanceAhead < mazeHeader.GetMazeLength() && bFoundNext == false)
				{
					prisoners[i].escaped = false;
					bFoundNext = true;
				}

			}
		}
		
		// When nobody is activated, the hint trail length is trailLength minus how far the first
		// waiting prisoner is beyond the new maze. With trailLength 15, an excess of 10 gives 5,
		// and an excess of 15 or more lays nothing. The trail runs at twice that prisoner's speed.
		if(!bFoundNext)
		{
			int trailDistance = trailLength - ((int)prisoners[iFirstUncapturedIndex].distanceAhead - mazeHeader.GetMazeLength());

			if(trailDistance > 0)
			{
				mazeManager.CreateTrailTowardsStart( 3,
	                	                                    -1,
        	        	                                    3,
	       	                 	    	                    0,
                                                                   trailDistance,
	        		                                        prisoners[iFirstUncapturedIndex].runSpeed * 2);
			}
		}
	}
	
	/// <summary>
	/// The spotted sound plays at most once per prisoner, because announced is cleared only by
	/// ResetPrisoners; with FX off the prisoner is still marked as announced.
	/// </summary>
	public void AnnouncePrisonerIfNew()
	{
		if(		prisoners[currentTargetIndex].announced == false &&
				prisoners[currentTargetIndex].captured == false &&
				prisoners[currentTargetIndex].escaped == false	)
		{
			prisoners[currentTargetIndex].announced = true;
			if(MobileHelper.FXEnabled())
			{
				audio.PlayOneShot(sound_prisoner_spotted);
			}			
		}
	}
}

/// <summary>
/// distanceAhead is compared with GetMazeLength, so it uses the same units. escaped is true while
/// the prisoner is off the current maze, and a location of -1 means it is not placed or has no
/// target.
/// </summary>
public struct PrisonerData
{
	public	float		distanceAhead;
	public	float		runSpeed;
	public	bool		escaped;
	public	bool		captured;
	public	bool		announced;
	public	Vector2		gridLocation;
	public	Vector2		targetGridLocation;
	public	Vector2		drawLocation;
}
