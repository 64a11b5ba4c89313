/*
 * Runs the maze game as a state machine that moves through Waiting, Playing, Done, Transitioning
 * and back to Waiting, with side branches for recap, game over and pause. Awake initialises every
 * maze, finds the other managers and shuffles the maze order. Other components call WaitNoMore to
 * start play and EndReached at a maze exit, which queues the next maze. LateUpdate then runs the
 * timed slide to that maze, counts down the clock and triggers recap or game over.
 * PrisonerCaptured, GoToNextLevelSet1 and GoToNextLevelSet2 drive set progression, and DrawHeader
 * renders the world and the HUD each GUI pass.
 */
using UnityEngine;

public class MazeManager : MonoBehaviour
{
	public Transform[]		Mazes;					// Layouts for each maze
	public Transform		CurrentMaze;			// Current traversable grid
	public Transform		NextMaze;				// Maze being transitioned to
	public Texture2D		headerUI;				// Header Texture
	public Texture2D		letterboxBlack;			// Black texture
	public Texture2D		orange;					// Orange background for prisoon counter
	
    public enum GameState : int
    {
        None,
		/// <summary>
		/// WaitingHACK counts as waiting for IsWaiting and NoMovementAllowed, but a WaitNoMore call
		/// made from it only drops the state to Waiting and does not start play.
		/// </summary>
		WaitingHACK,
		Waiting,
		Playing,
		Done,
		Transitioning,
		RecapReady,
		Recap,
		GameOver,
		Paused
    }
	
	GameState gState = GameState.None;
	/// <summary>
	/// Holds the state saved by Pause so that Resume can restore it; it is None otherwise.
	/// </summary>
	GameState previousState = GameState.None;
	private float transitionTimer = 0f;
	public float transitionDelay = 1f;
	
    /// <summary>
    /// These screen values are computed in Awake through MobileHelper rather than set in the
    /// inspector.
    /// </summary>
    [System.NonSerialized]
    public int targetScreenHeight;
    [System.NonSerialized]
    public int targetScreenWidth;
	[System.NonSerialized]
	public int targetLeftX;
	[System.NonSerialized]
	public int headerHeight;
	
	private PlayerManager playerManager;
	private PrisonerManager prisonerManager;
	private ObstacleManager obstacleManager;
	private TrailManager trailManager;
	private PauseMenu pauseMenu;
	private RecapScreen recapScreen;
    private GameOverScreen gameOverScreen;
	
	private enum LevelGroups
	{
		Tutorial=0,
		Grass,
		Urban,
		Sewer
	}
	private LevelGroups mazeGroup = LevelGroups.Tutorial;
	
	/// <summary>
	/// Positions in the Mazes array: 0–1 are tutorial mazes, then three groups of five, so Mazes
	/// needs at least 17 entries before the sewer group can be reached.
	/// </summary>
	private enum LevelIndexes
	{
		TutorialStartIndex	= 0,
		TutorialEndIndex	= 1,
		
		GrassStartIndex		= 2,
		GrassEndIndex		= 6,
		
		UrbanStartIndex		= 7,
		UrbanEndIndex		= 11,
		
		SewerStartIndex		= 12,
		SewerEndIndex		= 16
	}
	private int mazeIndex = 0;
	/// <summary>
	/// Position within randomOffsets for the current group; mazeIndex is its group start plus
	/// randomOffsets[offsetIndex].
	/// </summary>
	private int offsetIndex = 0;
	
	public float defaultStartTime = 30f;
	/// <summary>
	/// Seconds left on the clock; it is shown and scored in hundredths.
	/// </summary>
	private float mazeTimer = 0f;
	private float recapTimer = 0f;
	public float prisonerBonusTime = 5f;
	private float totalTimeUsed = 0f;
	public GUIStyle timerStyle;
	public GUIStyle timerStyleMed;
	public GUIStyle timerStyleBig;
	
	private int prisonersCaptured = 0;
	private int prisonersCapturedTotal = 0;
	private int score = 0;
	public GUIStyle prisonerStyle;
	public GUIStyle prisonerStyleMed;
	public GUIStyle prisonerStyleBig;
	
	private float transitionPixelOffset = 0;
	
	/// <summary>
	/// Holds a permutation of 0..4 that sets the order in which the five mazes of a group are
	/// visited.
	/// </summary>
	private int[] randomOffsets;
	private int setsCompleted = 0;
	private int screensTraveled = 0;
	
	TouchToBegin ttb;
	WarningTime wt;
	PopupManager popupManager;
	
	public AudioClip sound_bgm_loop;
	private bool audioStarted;
	
	public void Awake()
	{
		GameObject popups = GameObject.Find("Popups");
		if (popups != null)
		{
			popupManager = (PopupManager)popups.GetComponent("PopupManager");
		}
		
		ttb = (TouchToBegin)GetComponent("TouchToBegin");
		wt = (WarningTime)GetComponent("WarningTime");
		useGUILayout = false;
		
		gState=GameState.None;
		
		int i;
		// Init is broadcast while each maze is still active, and the maze is deactivated
		// afterwards so that only CurrentMaze stays visible.
		for (i=0; i<Mazes.Length; ++i)
		{
			MazeData_Header mah = (MazeData_Header)Mazes[i].GetComponent("MazeData_Header");
			mah.BroadcastMessage("Init");
			Mazes[i].gameObject.active = false;
		}
		
		if (CurrentMaze == null)
			CurrentMaze = Mazes[0];
		CurrentMaze.gameObject.active = true;
		
		mazeIndex = 0;	// Tutorial 1
		mazeGroup = LevelGroups.Tutorial;
		offsetIndex = 0;
		
		transitionPixelOffset = 0;
		
	  	targetScreenWidth = 0;
	  	targetScreenHeight = 0;
	  	targetLeftX = 0;
	  	MobileHelper.GetTargetScreenValues(ref targetScreenWidth, ref targetScreenHeight, ref targetLeftX);
		// The header is a fixed fraction of the play height; a 960-pixel target gives 960/17.45 =
		// 55.01, truncated to 55.
		headerHeight = (int)(targetScreenHeight/17.45);
		
		GameObject go = GameObject.Find("PlayerManager");
		if (go != null)
		{
			playerManager = (PlayerManager)go.GetComponent("PlayerManager");
		}
		go = GameObject.Find("PrisonerManager");
		if (go != null)
		{
			prisonerManager = (PrisonerManager)go.GetComponent("PrisonerManager");
		}
		go = GameObject.Find("ObstacleMan");
		if (go != null)
		{
			obstacleManager = (ObstacleManager)go.GetComponent("ObstacleManager");
		}
		go = GameObject.Find("TrailManager");
		if (go != null)
		{
			trailManager = (TrailManager)go.GetComponent("TrailManager");
		}
		
		pauseMenu = (PauseMenu)GetComponent("PauseMenu");
		recapScreen = (RecapScreen)GetComponent("RecapScreen");
        gameOverScreen = (GameOverScreen)GetComponent("GameOverScreen");
		
		mazeTimer = defaultStartTime;
		totalTimeUsed = mazeTimer;
		prisonersCaptured = 0;
		prisonersCapturedTotal = 0;
		setsCompleted = 0;
		screensTraveled = 0;
		score = 0;
		
		randomOffsets = new int[5] { 0, 1, 2, 3, 4 };
		for (i=0; i<randomOffsets.Length; ++i)
		{
			randomOffsets[i] = i;
		}
		// The initial shuffle picks the first grass maze order; EndReached reshuffles anyway when
		// the tutorial ends.
		ShuffleRandomOffsets();
		
		gState 		= GameState.Waiting;
		audioStarted= false;
	}
	
	/// <summary>
	/// Swaps each slot with a random slot from 0 to Length-1, since the integer Random.Range
	/// excludes its maximum, so the array stays a permutation of its values.
	/// </summary>
	private void ShuffleRandomOffsets()
	{
		int i, index, temp;
		for (i=0; i<randomOffsets.Length; ++i)
		{
			index = Random.Range(0, randomOffsets.Length);
			
			//Swap offsets[i] with offsets[index]
			temp = randomOffsets[i];
			randomOffsets[i] = randomOffsets[index];
			randomOffsets[index] = temp;
		}
	}
	
	/// <summary>
	/// Recap and GameOver freeze all updates. RecapReady waits out recapTimer before broadcasting
	/// StartRecap. A Done state set by EndReached becomes Transitioning in the same frame.
	/// </summary>
	public void LateUpdate()
	{
		if (gState == GameState.Recap || gState == GameState.GameOver)
		{
			return;
		}
		
		if (gState == GameState.RecapReady)
		{
			recapTimer -= Time.deltaTime;
			if (recapTimer <= 0)
			{
				gState = GameState.Recap;
				BroadcastMessage("StartRecap");
			}
			return;
		}
		
		if (gState == GameState.Playing)
		{
			// On this tutorial maze, popup 1 is shown only while the player is at grid row 2 or
			// beyond.
			if (CurrentMaze.gameObject.name == "Maze_01_01")
			{
				if (playerManager.GetGridLocation().y <2)
				{
					popupManager.tutDown(1);
				}
				else
				{
					popupManager.showTut(1);
				}	
			}
			ttb.isShowing = false;
			popupManager.tutDown(0);
			popupManager.tutDown(3);
			popupManager.tutDown(4);
			popupManager.tutDown(5);
			popupManager.tutDown(6);
			// Only mazes past the tutorial indexes run the clock, so the tutorial cannot be lost
			// on time.
			if (mazeIndex > (int)LevelIndexes.TutorialEndIndex)
			{
					mazeTimer -= Time.deltaTime;
					if (mazeTimer <= 0)
					{
						mazeTimer = 0;
						gState = GameState.GameOver;
		                BroadcastMessage("StartGameOver");
					}
			}
		}
		
		if (gState == GameState.Done)
		{
			transitionTimer = transitionDelay;
			gState = GameState.Transitioning;
			transitionPixelOffset = 0;
		}
		else if (gState == GameState.Transitioning)
		{
			transitionTimer -= Time.deltaTime;
			// val rises from 0 to 1 over the delay: with transitionDelay 1 and 0.25 s left, val is
			// 0.75 and the maze slides 75% of the play height below the header; Lerp clamps val,
			// so overshoot past zero stays at the full offset.
			float val = 1.0f - transitionTimer/transitionDelay;
			transitionPixelOffset = Mathf.Lerp(0, targetScreenHeight-headerHeight, val);
			
			// When the slide ends, the queued maze becomes current, the old one is hidden and the
			// game waits for the next touch.
			if (transitionTimer <= 0)
			{
				ttb.isShowing = true;
				prisonerManager.AnnouncePrisonerIfNew();
				gState = GameState.Waiting;
				CurrentMaze.gameObject.active = false;
				CurrentMaze = NextMaze;
				NextMaze = null;
				playerManager.ResetPlayer();
				if (CurrentMaze.gameObject.name == "Maze_01_02")
				{
					popupManager.showTut(2);
					popupManager.showTut(3);
				}
				else if (CurrentMaze.gameObject.name.Substring(6,1)== "2")
				{
					popupManager.showTut(4);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Formats hundredths of a second: 6543 gives hun 43, sec 65, then min 1 and sec 5, so
	/// "1:05:43"; 499 gives "4:99". It also drives the low-time warning as a side effect.
	/// </summary>
	private string TimeFormat(int time)
	{
		int hun = time%100;
		int sec = time/100;
		int min = sec/60;
		sec = sec%60;
		
		string ret = string.Empty;
		if (min > 60)
		{
			ret = "A Long Time";
		}
		else
		{
			if (min > 0)
			{
				ret = min+":";
				if (sec < 10)
					ret += "0";
			}
			ret += sec+":";
			if (hun < 10)
				ret += "0";
			ret += hun;
		}
		
		// Below five seconds the warning fires each time the displayed second drops; preSeconds
		// starts at 6, so first reaching second 4 triggers it.
		if (min ==0 && sec<5)
		{
			if (preSeconds > sec)
				wt.go();
			preSeconds = sec;	
		}
		else
		{
			wt.showing = false;
			preSeconds = sec;
		}
		// The finish cue is raised only when the display reads exactly zero.
		if (min == 0 && sec == 0 && hun == 0)
			wt.done();
			
		return ret;
	}
	private int preSeconds = 6;
	
	/// <summary>
	/// Draws the world layers first and the header, HUD and any overlay menu after, so the HUD
	/// stays on top; the world is skipped while paused, in recap or at game over.
	/// </summary>
	public void DrawHeader()
	{		
		
		if (gState!=GameState.Paused && gState!=GameState.Recap && gState!=GameState.GameOver)
		{
			trailManager.DrawTrails();
			obstacleManager.DrawObstacles();
			playerManager.DrawPlayer();
			prisonerManager.DrawPrisoners();
		}
		
		// Samples the 640×55 region at y 7 of a 1024-wide header texture, stretched across the
		// header strip.
		Graphics.DrawTexture(new Rect(targetLeftX, 0, targetScreenWidth, headerHeight), headerUI, MobileHelper.ToUVRect(new Rect(0, 7, 640, 55), 1024), 0, 0, 0, 0);
		
		wt.drawMe();
		
		Rect timer = new Rect(targetLeftX, 0, targetScreenWidth, headerHeight);
		// The score label's rect is inset on the right by 1/32 of the width, for example 640
		// becomes 620.
		Rect dollars = new Rect(targetLeftX, 0, targetScreenWidth-targetScreenWidth/32, headerHeight);
		
		if (Screen.height <= 480)
		{
			GUI.Label(dollars, MobileHelper.ThousandsFormat(score), prisonerStyle);
			GUI.Label(timer, TimeFormat((int)(mazeTimer*100)), timerStyle);
		}
		else if (Screen.height <= 800)
		{
			GUI.Label(dollars, MobileHelper.ThousandsFormat(score), prisonerStyleMed);
			GUI.Label(timer, TimeFormat((int)(mazeTimer*100)), timerStyleMed);
		}
		else
		{
			GUI.Label(dollars, MobileHelper.ThousandsFormat(score), prisonerStyleBig);
			GUI.Label(timer, TimeFormat((int)(mazeTimer*100)), timerStyleBig);
		}
		
		// The four prisoner indicators are stacked down the right edge: a headerHeight of 55 gives
		// 9-pixel squares 12 pixels apart, starting at y 4. A square turns orange once
		// prisonersCaptured exceeds its index (0 to 3).
		int squareSize = headerHeight/6;
		int squareOffset = (int)(squareSize*1.4f);
		Rect squad = new Rect(targetLeftX+targetScreenWidth-squareSize*1.5f, squareSize/2, squareSize,squareSize);
		if (prisonersCaptured > 0)
			Graphics.DrawTexture(squad, orange);
		else
			Graphics.DrawTexture(squad, letterboxBlack);
		squad.y+=squareOffset;

		if (prisonersCaptured > 1)
			Graphics.DrawTexture(squad, orange);
		else	
			Graphics.DrawTexture(squad, letterboxBlack);
		squad.y+=squareOffset;

		if (prisonersCaptured > 2)
			Graphics.DrawTexture(squad, orange);
		else	
			Graphics.DrawTexture(squad, letterboxBlack);
		squad.y+=squareOffset;

		if (prisonersCaptured > 3)
			Graphics.DrawTexture(squad, orange);
		else	
			Graphics.DrawTexture(squad, letterboxBlack);
		
		
		// Blacks out any screen area below the target play height.
		if (Screen.height - targetScreenHeight > 0)
			Graphics.DrawTexture(new Rect(0, targetScreenHeight, Screen.width, Screen.height - targetScreenHeight), letterboxBlack);
		
		if (gState==GameState.Paused)
		{
			pauseMenu.DrawMenu();
		}
		
		if (gState==GameState.Recap)
		{
			recapScreen.DrawMenu();
		}
		if (gState==GameState.GameOver)
		{
			gameOverScreen.DrawMenu();
		}
	}
	
	
	// For quickly making maze definitions...
	public static void MakeSegment(ref MazeBox[,] mazeGrid, int startX, int startY, int endX, int endY)
	{
		// A vertical run (equal x) sets mUp on every cell but the first and mDown on every cell
		// but the last, so adjacent cells link both ways, with mUp facing lower y. A horizontal
		// run does the same with mLeft and mRight. A single-cell run sets nothing.
		if (startX == endX)
		{
			for (int y=startY; y<=endY; ++y)
			{
				if (y!=startY)
				{
					mazeGrid[startX,y].mUp=1; 					
					mazeGrid[startX,y].mDeadSpace = false;
				}
				if (y!=endY)		
				{
					mazeGrid[startX,y].mDown=1; 				
					mazeGrid[startX,y].mDeadSpace = false;
				}
			}
		}
		
		if (startY == endY)
		{
			for (int x=startX; x<=endX; ++x)
			{
				if (x!=startX)
				{
					mazeGrid[x,startY].mLeft=1; 				
					mazeGrid[x,startY].mDeadSpace = false;
				}
				if (x!=endX)		
				{
					mazeGrid[x,startY].mRight=1; 				
					mazeGrid[x,startY].mDeadSpace = false;
				}
			}
		}
	}
	
	public bool IsWaiting()
	{
		if (gState==GameState.Waiting || gState==GameState.WaitingHACK)
		{
			return true;
		}
		return false;
	}
	
	public bool IsPlaying()
	{
		if (gState==GameState.Playing)
		{
			return true;
		}
		return false;
	}
	
	public bool IsTransitioning()
	{
		if (gState==GameState.Transitioning)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Starts the looping music at most once per session; it returns true only when this call moves
	/// the game from Waiting into Playing.
	/// </summary>
	public bool WaitNoMore()
	{
		if (gState == GameState.Waiting)
		{
			if (MobileHelper.MusicEnabled() && !audioStarted)
			{
				audioStarted = true;
				audio.loop = true;
				audio.clip = sound_bgm_loop;
				audio.Play();
			}
			
			gState = GameState.Playing;
			return true;
		}
		else if (gState == GameState.WaitingHACK)
		{
			gState = GameState.Waiting;
		}
		return false;
	}
	
	/// <summary>
	/// The player may move only while waiting or playing.
	/// </summary>
	public bool NoMovementAllowed()
	{
		if (gState==GameState.Waiting || gState==GameState.WaitingHACK || gState == GameState.Playing)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Accepted only during play. It sets Done so that LateUpdate starts the slide, and it
	/// activates NextMaze now so that both mazes are drawn while sliding.
	/// </summary>
	public void EndReached()
	{
		if (gState == GameState.Playing)
		{
			gState = GameState.Done;
			
			if (mazeIndex >= 0 && mazeIndex <= (int)LevelIndexes.TutorialEndIndex)
			{
				// The second tutorial maze leads into a shuffled grass maze and starts the
				// prisoners; the first tutorial maze simply leads to index 1.
				if (mazeIndex == (int)LevelIndexes.TutorialEndIndex)
				{
					mazeGroup = LevelGroups.Grass;
					offsetIndex = 0;
					ShuffleRandomOffsets();
					mazeIndex = (int)LevelIndexes.GrassStartIndex+randomOffsets[offsetIndex];
					NextMaze = Mazes[mazeIndex];
					NextMaze.gameObject.active = true;
					trailManager.NextMaze();
					prisonerManager.StartPrisoners(true);
					obstacleManager.NextMaze(false, 0, 0, false);
				}
				else
				{
					mazeIndex++;
					NextMaze = Mazes[mazeIndex];
					NextMaze.gameObject.active = true;
					trailManager.NextMaze();
					obstacleManager.NextMaze(false, 0, 0, true);
				}
			}	
			else if (mazeIndex >= (int)LevelIndexes.GrassStartIndex && mazeIndex <= (int)LevelIndexes.GrassEndIndex)
			{
				screensTraveled++;
				offsetIndex++;
				// After all five mazes of a group have been visited, the reshuffle repeats until
				// the new first pick differs from the current maze; from grass index 4 (offset 2)
				// it retries while randomOffsets[0] is 2.
				if (offsetIndex >= randomOffsets.Length)
				{
					offsetIndex = 0;
					do
					{
						ShuffleRandomOffsets();
					}
					while (mazeIndex == (int)LevelIndexes.GrassStartIndex+randomOffsets[offsetIndex]);
				}
				mazeIndex = (int)LevelIndexes.GrassStartIndex+randomOffsets[offsetIndex];
				
				NextMaze = Mazes[mazeIndex];
				NextMaze.gameObject.active = true;
				trailManager.NextMaze();
				prisonerManager.NextMaze();
				obstacleManager.NextMaze(false, screensTraveled, setsCompleted, false);
			}
			else if (mazeIndex >= (int)LevelIndexes.UrbanStartIndex && mazeIndex <= (int)LevelIndexes.UrbanEndIndex)
			{
				screensTraveled++;
				offsetIndex++;
				if (offsetIndex >= randomOffsets.Length)
				{
					offsetIndex = 0;
					do
					{
						ShuffleRandomOffsets();
					}
					while (mazeIndex == (int)LevelIndexes.UrbanStartIndex+randomOffsets[offsetIndex]);					
				}
				mazeIndex = (int)LevelIndexes.UrbanStartIndex+randomOffsets[offsetIndex];
				
				NextMaze = Mazes[mazeIndex];
				NextMaze.gameObject.active = true;
				trailManager.NextMaze();
				prisonerManager.NextMaze();
				obstacleManager.NextMaze(false, screensTraveled, setsCompleted, false);
			}
			else if (mazeIndex >= (int)LevelIndexes.SewerStartIndex && mazeIndex <= (int)LevelIndexes.SewerEndIndex)
			{
				screensTraveled++;
				offsetIndex++;
				if (offsetIndex >= randomOffsets.Length)
				{
					offsetIndex = 0;
					do
					{
						ShuffleRandomOffsets();
					}
					while (mazeIndex == (int)LevelIndexes.SewerStartIndex+randomOffsets[offsetIndex]);
				}
				mazeIndex = (int)LevelIndexes.SewerStartIndex+randomOffsets[offsetIndex];
				
				NextMaze = Mazes[mazeIndex];
				NextMaze.gameObject.active = true;
				trailManager.NextMaze();
				prisonerManager.NextMaze();
				obstacleManager.NextMaze(false, screensTraveled, setsCompleted, false);
			}
			else
			{
				print("CODE ERROR - we don't have the level progression completely set up yet");
			}
		}
	}
	
	public float GetTransitionOffset()
	{
		return transitionPixelOffset;
	}
	
	public bool IsCurrentMaze(Transform maze)
	{
		if (maze == CurrentMaze)
			return true;
		return false;
	}
	
	/// <summary>
	/// Music stops and the current state is kept for Resume.
	/// </summary>
	public void Pause()
	{
		audio.Stop();
		previousState = gState;
		gState = GameState.Paused;
	}
	
	public void Resume()
	{
		// Music restarts only if it is enabled and it had started, a screen has been traveled, or
		// the game was paused outside Waiting.
		if ((MobileHelper.MusicEnabled() && audioStarted) ||
		    (MobileHelper.MusicEnabled() && (screensTraveled > 0 || previousState != GameState.Waiting)) )
		{
			audio.loop = true;
			audio.clip = sound_bgm_loop;
			audio.Play();
		}
		gState = previousState;
		previousState = GameState.None;
	}
	
	public void PrisonerCaptured()
	{
		prisonersCaptured++;
		prisonersCapturedTotal++;
		
		// The score uses the clock before the bonus is added: 12.34 s left on the third capture
		// overall gives 1234 + 300 = 1534.
		score += (int)(mazeTimer * 100) + 100 * prisonersCapturedTotal;
		mazeTimer += prisonerBonusTime;
		totalTimeUsed += prisonerBonusTime;
		
		// A full set of captures starts a 0.5 s delay, after which LateUpdate moves to Recap.
		if (prisonersCaptured >= PrisonerManager.PRISONER_COUNT)
		{
			gState = GameState.RecapReady;
			recapTimer = 0.5f;
		}
	}
	
	/// <summary>
	/// Cycles Grass → Urban → Sewer → Grass and swaps the maze in at once with no slide; in the
	/// tutorial group no branch matches, so mazeIndex is kept. GoToNextLevelSet2 then returns the
	/// game to Waiting.
	/// </summary>
	public void GoToNextLevelSet1()
	{
		// Time to start the next cycle...
		if (mazeGroup == LevelGroups.Grass)
		{
			mazeGroup = LevelGroups.Urban;
			offsetIndex = 0;
			ShuffleRandomOffsets();
			mazeIndex = (int)LevelIndexes.UrbanStartIndex+randomOffsets[offsetIndex];
		}
		else if (mazeGroup == LevelGroups.Urban)
		{
			mazeGroup = LevelGroups.Sewer;
			offsetIndex = 0;
			ShuffleRandomOffsets();
			mazeIndex = (int)LevelIndexes.SewerStartIndex+randomOffsets[offsetIndex];
		}
		else if (mazeGroup == LevelGroups.Sewer)
		{
			mazeGroup = LevelGroups.Grass;
			offsetIndex = 0;
			ShuffleRandomOffsets();
			mazeIndex = (int)LevelIndexes.GrassStartIndex+randomOffsets[offsetIndex];
		}
		screensTraveled++;
		setsCompleted++;
		prisonersCaptured = 0;
		
		// Set the new maze mode...
		CurrentMaze.gameObject.active = false;
		CurrentMaze = Mazes[mazeIndex];
		CurrentMaze.gameObject.active = true;
		trailManager.NextMaze();
		playerManager.ResetPlayer();
		prisonerManager.ResetPrisoners(setsCompleted);
		prisonerManager.StartPrisoners(false);
		obstacleManager.NextMaze(true, screensTraveled, setsCompleted, false);
	}
	
	public void GoToNextLevelSet2()
	{
		gState = GameState.Waiting;
	}
	
	public int GetTotalPrisoners()
	{
		return prisonersCapturedTotal;
	}
	
	public float GetTotalTimeUsed()
	{
		return totalTimeUsed;
	}
	
	public bool IsTutorialLevel()
	{
		if (mazeGroup == LevelGroups.Tutorial)
			return true;
		return false;
	}
	
	public bool IsPaused()
	{
		if (gState == GameState.Paused)
			return true;
		return false;
	}
	
	public bool IsRecapped()
	{
		if (gState == GameState.Recap || gState == GameState.GameOver)
			return true;
		return false;
	}
	
	public bool IsRecapReady()
	{
		if (gState == GameState.RecapReady)
			return true;
		return false;
	}
	
	public int GetScore()
	{
		return score;
	}
	
	public int GetLevelNumber()
	{
		return setsCompleted+1;
	}
	
	/// <summary>
	/// Queues prisoner trail pieces from (x, y) along FindMoveTowardsStart until it reaches cell
	/// (3, 9) or has used length pieces. Each piece's fifth argument counts up from 0 in path
	/// order.
	/// </summary>
	public void CreateTrailTowardsStart(int tx, int ty, int x, int y, int length, float speed)
	{
		int tlength = length;
	
        bool done = false;
		Vector2 cl = new Vector2(x, y);
        
        if (x == 3 && y == 9)
            return;
        
        MazeData_Header mah = (MazeData_Header)CurrentMaze.GetComponent("MazeData_Header");
        // A pending NextMaze takes precedence, so trails are laid on the maze that is sliding in.
        if (NextMaze != null)
            mah = (MazeData_Header)NextMaze.GetComponent("MazeData_Header");
        
        int	style;
		bool nFlip = false;
		bool sFlip = false;
		Vector2 nl = mah.FindMoveTowardsStart(cl);
		Vector2 pl = new Vector2(tx, ty);
		
		// The style is chosen from the previous, current and next cells: Rightangle when x changes
		// both into and out of the cell, Corner when y does, and otherwise Straight with flips.
		// For example, (1,0)→(2,0)→(3,0) gives Rightangle.
		if ((cl.x != nl.x) && cl.x != pl.x)
		{
			style = (int)TrailStyles.Rightangle;
		}						
		else if ((cl.y != nl.y) && cl.y != pl.y)
		{
			style = (int)TrailStyles.Corner;
		}									
		else
		{
			style = (int)TrailStyles.Straight;

			if (nl.y < cl.y || cl.y > pl.y)
			{
				sFlip = true;
			}

			if (nl.x < cl.x || cl.x > pl.x)
			{
				nFlip = true;
			}
		}							
        trailManager.AddTrailData(cl, cl, TrailStyles.Prisoner, style, nFlip, sFlip, tlength-length, speed);
		length--;
		if (length <= 0)
		{
			return;
		}
		
		// Each pass shifts the previous/current/next window one step along the path, and the flips
		// are cleared before the style is recomputed.
		do {			
			pl = cl;
			cl = nl;
			nl = mah.FindMoveTowardsStart(nl);
							
			sFlip = nFlip = false;					
			if ((cl.x != nl.x) && cl.x != pl.x)
			{
				style = (int)TrailStyles.Rightangle;
			}						
			else if ((cl.y != nl.y) && cl.y != pl.y)
			{
				style = (int)TrailStyles.Corner;
			}									
			else
			{
				style = (int)TrailStyles.Straight;

				if (nl.y < cl.y || cl.y > pl.y)
				{
					sFlip = true;
				}

				if (nl.x < cl.x || cl.x > pl.x)
				{
					nFlip = true;
				}
			}	
			
            trailManager.AddTrailData(cl, cl, TrailStyles.Prisoner, style, nFlip, sFlip, tlength-length, speed);
			
			// Cell (3, 9) is still given its piece before the loop stops.
			if (cl.x == 3 && cl.y == 9)
			{
				done = true;
			}
				
			length--;
			if (length <= 0)
				done = true;
			
		} while(!done);
	}
	
	/// <summary>
	/// Calling this also runs TimeFormat's warning side effects.
	/// </summary>
	public string GetTimeRemaining()
	{
		return TimeFormat((int)(mazeTimer*100));
	}
	
	public bool IsOnLastPrisoner()
	{
		// True only at exactly four captures in the current set.
		if (prisonersCaptured == 4)
			return true;
		return false;
	}
}
