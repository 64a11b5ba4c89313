/*
 * Moves the player through a maze grid in response to touches and exposes its cell and pixel
 * position to other code. Each frame Update maps the touch to a nearby cell with GetTouchLocation,
 * asks the maze header whether the move from the last queued cell is legal, and appends one or two
 * cells to a fixed-size queue through addTargetLocation. The sprite then slides in pixels toward
 * the head of the queue; on arrival the cell, the trail history and the queue advance, and doors,
 * keys, bear traps and the end cell are checked. ResetPlayer needs the maze manager to have a
 * current maze, and DrawPlayer draws the sprite at the sliding pixel position.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public Texture2D player;

    private MazeManager mazeManager;
    private MazeData_Header mazeHeader;
    private PrisonerManager prisonerManager;
    private ObstacleManager obstacleManager;
    private TrailManager trailManager;

    /// <summary>
    /// gridLocation is the cell the player occupies; drawLocation is its pixel position, which lags
    /// behind while sliding toward the next queued cell.
    /// </summary>
    private Vector2 gridLocation;
    private Vector2 drawLocation;

    private Vector2 touchLocation;

    private const int moveTargetSize = 10;
    /// <summary>
    /// Queue of upcoming cells in order; only the first validTargets entries are live, the rest are
    /// held at Vector2.zero, and no live entry equals the one before it.
    /// </summary>
    private Vector2[] moveTargets;
    private int validTargets;

    /// <summary>
    /// While set, touches are ignored until a frame reads no touch; it is set by a rejected move, a
    /// locked door without a key, a bear trap or a patrol catch.
    /// </summary>
    private bool touchLocked;
    private Vector2 touchLockLocation;

    public Texture2D debugTouch;
    public Texture2D debugTouchError;

    /// <summary>
    /// Pixels per second; at 60 frames per second the default 7200 gives 120 pixels per frame.
    /// </summary>
    public float moveSpeed = 7200;

    /// <summary>
    /// Keys collected and not yet spent on doors.
    /// </summary>
    private int keys;

    /// <summary>
    /// Only zeroed in Start, so the count carries across ResetPlayer calls.
    /// </summary>
    private int spacesMoved;

    private SpriteSheetAnimator sa;
    private string playerDir;

    /// <summary>
    /// The last two cells visited, newest first, used to pick the style of each trail segment.
    /// </summary>
    private Vector2 previousGridLocation;
    private Vector2 previousGridLocationII;

    public AudioClip sound_map_end;
    public AudioClip sound_wall_hit;

    public void Awake()
    {
    	useGUILayout = false;
    }

    // Use this for initialization
    public void Start()
	{
        GameObject mMan = GameObject.Find("MazeManager");
        if (mMan != null) { mazeManager = mMan.GetComponent<MazeManager>(); }

        mMan = GameObject.Find("PrisonerManager");
        if (mMan != null) { prisonerManager = mMan.GetComponent<PrisonerManager>(); }

        mMan = GameObject.Find("ObstacleMan");
        if (mMan != null) { obstacleManager = mMan.GetComponent<ObstacleManager>(); }

        mMan = GameObject.Find("TrailManager");
        if (mMan != null) { trailManager = mMan.GetComponent<TrailManager>();   }

        sa = GetComponent<SpriteSheetAnimator>();

        // Seeds the history before ResetPlayer shifts it into previousGridLocationII.
        previousGridLocation.x = 3; previousGridLocation.y = 9;

		moveTargets = new Vector2[moveTargetSize];
        spacesMoved = 0;

		ResetPlayer();
	}

    public void ResetPlayer()
    {
        // The header is read again on each reset because the current maze can change between
        // levels.
        mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();

        validTargets = 0;
        for (int i = 0; i < moveTargetSize; i++)    { moveTargets[i] = Vector2.zero; }

        // Start cell is column 3 of the bottom row, with a one-pixel inset inside the cell:
        // offsets (10, 20), a 40-pixel box and a height of 12 place the player at (131, 461).
        gridLocation.x = 3;
        gridLocation.y = mazeHeader.maze_height - 1;

        drawLocation.x = mazeHeader.xOffset + gridLocation.x * mazeHeader.myBoxSize + 1;
        drawLocation.y = mazeHeader.yOffset + gridLocation.y * mazeHeader.myBoxSize + 1;

        touchLockLocation.x = -1; touchLockLocation.y = -1;
        touchLocked = false;

        keys = 0;

        // previousGridLocationII takes the old last cell moved ten rows in y and
        // previousGridLocation takes the start cell, so the first trail segment of the new maze
        // has a two-cell history.
        previousGridLocationII = previousGridLocation; previousGridLocationII.y += 10;
        previousGridLocation = gridLocation;
    }

    public void PatrolCaughtPlayer()
    {
        // Records where the catch happened; unlike ResetPlayer, keys and the trail history are
        // kept.
        touchLockLocation.x = gridLocation.x;
        touchLockLocation.y = gridLocation.y;

        mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();

        validTargets = 0;
        for (int i = 0; i < moveTargetSize; i++)    { moveTargets[i] = Vector2.zero; }

        gridLocation.x = 3;
        gridLocation.y = mazeHeader.maze_height - 1;

        drawLocation.x = mazeHeader.xOffset + gridLocation.x * mazeHeader.myBoxSize + 1;
        drawLocation.y = mazeHeader.yOffset + gridLocation.y * mazeHeader.myBoxSize + 1;

        // Locking stops a finger still held down from steering at once from the start cell; the
        // lock clears once the touch ends.
        touchLocked = true;

        PhoneVibrate();
    }

    /// <summary>
    /// Appends (x, y) unless the queue is full or the cell equals the last queued cell, or the
    /// current cell when the queue is empty, so a touch held on one cell queues it once; a two-step
    /// move whose first step is already queued adds only its second.
    /// </summary>
    void addTargetLocation( int x, int y )
    {
        // Cleared on every call, even when nothing is added.
        touchLockLocation.x = -1; touchLockLocation.y = -1;

        if (validTargets == moveTargetSize) { return; }

        if (validTargets == 0)
        {
            if (gridLocation.x != x || gridLocation.y != y)
            {
                moveTargets[validTargets].x = x;
                moveTargets[validTargets].y = y;
                validTargets++;
            }
            else
            {
                // do not add
                return;
            }
        }
        else
        {
            if (moveTargets[validTargets-1].x != x || moveTargets[validTargets-1].y != y)
            {
                moveTargets[validTargets].x = x;
                moveTargets[validTargets].y = y;
                validTargets++;
            }
            else
            {
                // do not add
                return;
            }
        }
    }

    /// <summary>
    /// Maps a screen point to a cell near currentGrid, or (-1, -1) when none fits. Columns and rows
    /// from three before to two after the current cell, clamped to the grid, are tested against the
    /// cell box and a tap box 30% of a cell larger on every side for open cells and 30% smaller for
    /// dead space. A cell whose box and tap box both hold the point wins, then the tap-box-only
    /// cell with the nearest centre, then a dead cell whose box alone holds it.
    /// </summary>
    private Vector2 GetTouchLocation( Vector2 screen, Vector2 currentGrid )
    {
        Vector2 exactLocation = new Vector2(-1, -1);
        // Each guess packs the cell column and row in x and y and the cell's pixel centre in z and
        // w.
        Quaternion[] goodGuesses = new Quaternion[3];
        Vector2 noGuess = new Vector2(-1, -1);
        int goodGuessesLength = 0;
        float borderSize = 0;

        bool exactMatch = false;
        bool noGuessMatch = false;

        int min_x = Mathf.Max((int)currentGrid.x - 3, 0);
        int max_x = Mathf.Min((int)currentGrid.x + 3, mazeHeader.maze_width);
        int min_y = Mathf.Max((int)currentGrid.y - 3, 0);
        int max_y = Mathf.Min((int)currentGrid.y + 3, mazeHeader.maze_height);

        for (int i = min_x; i < max_x; i++)
        {
            for (int j = min_y; j < max_y; j++)
            {
                // With a 100-pixel cell, a touch 20 pixels into a dead cell beside an open one
                // misses the dead cell's shrunk tap box, leaving it only as the last fallback,
                // while the open cell's enlarged box holds the point and wins as a good guess.
                if (mazeHeader.IsDeadSpace(i, j))
                {
                    borderSize = -(mazeHeader.myBoxSize * 0.3f);
                }
                else
                {
                    borderSize = (mazeHeader.myBoxSize * 0.3f);
                }

                Rect boxRect = new Rect(mazeHeader.xOffset + i * mazeHeader.myBoxSize, mazeHeader.yOffset + j * mazeHeader.myBoxSize, mazeHeader.myBoxSize, mazeHeader.myBoxSize);
                Rect tapRect = new Rect(mazeHeader.xOffset + i * mazeHeader.myBoxSize - borderSize, mazeHeader.yOffset + j * mazeHeader.myBoxSize - borderSize, mazeHeader.myBoxSize + (2 * borderSize), mazeHeader.myBoxSize + (2 * borderSize));

                bool boxCheck = boxRect.Contains(screen);
                bool tapCheck = tapRect.Contains(screen);
                // When several cells match exactly, the last one scanned is kept.
                if (boxCheck && tapCheck)
                {
                    exactLocation.x = i;
                    exactLocation.y = j;
                    exactMatch = true;
                }
                else if (tapCheck)
                {
                    goodGuesses[goodGuessesLength].x = i;
                    goodGuesses[goodGuessesLength].y = j;
                    goodGuesses[goodGuessesLength].z = boxRect.x + (boxRect.width / 2f);
                    goodGuesses[goodGuessesLength].w = boxRect.y + (boxRect.height / 2f);
                    goodGuessesLength++;
                }
                else if (boxCheck)
                {
                    noGuess.x = i;
                    noGuess.y = j;
                    noGuessMatch = true;
                }
            }
        }

        if (exactMatch)
        {
            return exactLocation;
        }
        else if (goodGuessesLength > 0)
        {
            if (goodGuessesLength == 1)
            {
                return new Vector2(goodGuesses[0].x, goodGuesses[0].y);
            }
            else
            {
                // Ties keep the earlier guess, since only a strictly shorter distance replaces it.
                Vector2 bestGuess = new Vector2(goodGuesses[0].x, goodGuesses[0].y);
                float bestGuessDistance = Vector2.Distance(screen, new Vector2(goodGuesses[0].z, goodGuesses[0].w));

                float newDistance;

                for (int i = 1; i < goodGuessesLength; i++)
                {
                    newDistance = Vector2.Distance(screen, new Vector2(goodGuesses[i].z, goodGuesses[i].w));
                    if (newDistance < bestGuessDistance)
                    {
                        bestGuess = new Vector2(goodGuesses[i].x, goodGuesses[i].y);
                        bestGuessDistance = newDistance;
                    }
                }

                return bestGuess;
            }
        }
        else if (noGuessMatch)
        {
            return noGuess;
        }
        else
        {
            return new Vector2(-1, -1);
        }
    }

	// Update is called once per frame
	public void Update()
	{
        // When NoMovementAllowed is true, nothing below runs this frame, including the end and
        // capture checks.
        if (mazeManager.NoMovementAllowed()) { return; }

        Vector2 touchPosition;

        // While waiting, animation 0 is shown and only a newly begun touch counts; that touch asks
        // WaitNoMore whether play may start, and if not the frame ends. Otherwise an ongoing touch
        // is read.
        if (mazeManager.IsWaiting())
        {
            int[] animations = new int[1];
            animations[0] = 0;
            sa.changeAnimation(animations);

            touchPosition = MobileHelper.GetFirstTouchPositionBegan();

            if (touchPosition != Vector2.zero)
            {
                if (!mazeManager.WaitNoMore())
                {
                    return;
                }
            }
        }
        else
        {
            touchPosition = MobileHelper.GetFirstTouchPosition();
        }

        touchLocation.x = -1; touchLocation.y = -1;

		// A zero position is treated as no touch, which also releases the touch lock.
		if (touchPosition != Vector2.zero)
		{
            if (touchLocked)
            {
                // touch is locked
            }
			else
			{
                touchLocation = GetTouchLocation(touchPosition,gridLocation);

				// Row changes take precedence over column changes when choosing the facing;
				// animation 0 faces north, 1 south, and 2 serves east and west with a horizontal
				// flip, applied only when the facing changes.
				if ( touchLocation.x == -1 )
				{
					// near no cell
				}
				else if ( touchLocation.y < gridLocation.y )
				{
                    if (playerDir != "north")
                    {
                        int[] animations = new int[1];
                        animations[0] = 0;
                        sa.changeAnimation(animations);
                        playerDir = "north";
                    }
				}
				else if ( touchLocation.y > gridLocation.y )
				{
                    if (playerDir != "south")
                    {
                        int[] animations = new int[1];
                        animations[0] = 1;
                        sa.changeAnimation(animations);
                        playerDir = "south";
                    }
				}
				else if ( touchLocation.x > gridLocation.x )
				{
                    if (playerDir != "east")
                    {
                        int[] animations = new int[1];
                        animations[0] = 2;
                        sa.changeAnimation(animations);
                        sa.flipHorizontal(true);
                        playerDir = "east";
                    }
				}
				else if ( touchLocation.x < gridLocation.x )
				{
                    if (playerDir != "west")
                    {
                        int[] animations = new int[1];
                        animations[0] = 2;
                        sa.changeAnimation(animations);
                        sa.flipHorizontal(false);
                        playerDir = "west";
                    }
				}
			}
		}
        else
        {
            if (touchLocked)
            {
                touchLocked = false;
            }
        }

		// New moves start from the last queued cell, so touches can plan a path ahead of the
		// sliding sprite.
		Vector2 previousTarget = gridLocation;

		if ( validTargets > 0 )
		{
			previousTarget = moveTargets[validTargets-1];
		}

        // A full queue ignores the touch, and a two-step move adds only its first cell if the
        // queue fills after it.
        if ( touchLocation.x != -1 && validTargets < moveTargetSize )
        {
			sa.AnimateMe();

            MoveResults results = mazeHeader.IsValidMove( (int)previousTarget.x, (int)previousTarget.y, (int)touchLocation.x, (int)touchLocation.y );

			// Two-step results queue the intermediate cell first, the one reached by the step
			// named first: from (3, 5), UpLeft to (2, 4) queues (3, 4) then (2, 4), and LeftUp
			// queues (2, 5) then (2, 4). Results not handled here queue nothing.
			if ( results == MoveResults.UpOne || results == MoveResults.DownOne || results == MoveResults.LeftOne || results == MoveResults.RightOne )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.DownTwo )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y-1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.UpTwo )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y + 1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.RightTwo )
			{
                addTargetLocation((int)touchLocation.x - 1, (int)touchLocation.y);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.LeftTwo )
			{
                addTargetLocation((int)touchLocation.x + 1, (int)touchLocation.y);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.UpLeft )
			{
                addTargetLocation((int)touchLocation.x + 1, (int)touchLocation.y);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.LeftUp )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y + 1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.UpRight )
			{
                addTargetLocation((int)touchLocation.x - 1, (int)touchLocation.y );
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.RightUp )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y + 1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.DownLeft )
			{
                addTargetLocation((int)touchLocation.x + 1, (int)touchLocation.y);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.LeftDown )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y - 1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.DownRight )
			{
                addTargetLocation((int)touchLocation.x - 1, (int)touchLocation.y);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.RightDown )
			{
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y - 1);
                addTargetLocation((int)touchLocation.x, (int)touchLocation.y);
			}
			else if ( results == MoveResults.Invalid )
			{
                // The lock holds until the finger lifts, so a rejected touch plays the sound and
                // vibrates only once.
                touchLockLocation = touchLocation;
                touchLocked = true;
                if (MobileHelper.FXEnabled()) { audio.PlayOneShot(sound_wall_hit); }
                PhoneVibrate();
			}
        }
        
        if (validTargets > 0)
        {
            bool doReturn = false;

            // The queue head is checked before moving into it; with a key the door opens and a key
            // is spent, without one the whole queue is dropped and input locks.
            if (obstacleManager.CheckDoor(moveTargets[0]))
            {
                if (keys > 0)
                {
                    obstacleManager.UnlockDoor(moveTargets[0]);
                    keys--;
                }
                else
                {
                    validTargets = 0;
                    for (int i = 0; i < moveTargetSize; i++) { moveTargets[i] = Vector2.zero; }
                    touchLocked = true;
                    doReturn = true;

                    if (MobileHelper.FXEnabled()) { audio.PlayOneShot(sound_wall_hit); }
                    PhoneVibrate();
                }



            }

            if (doReturn == false)
            {

                Vector2 wantLocation = new Vector2(0, 0);
                wantLocation.x = mazeHeader.xOffset + moveTargets[0].x * mazeHeader.myBoxSize + 1;
                wantLocation.y = mazeHeader.yOffset + moveTargets[0].y * mazeHeader.myBoxSize + 1;

                Vector2 difference = wantLocation - drawLocation;
                // The step is a fixed pixel distance per second; when less than one step remains
                // the sprite snaps to the cell, otherwise it moves along the normalized difference
                // scaled by the step.
                float toMove = Time.deltaTime * moveSpeed;

                if (difference.magnitude < toMove)
                {
                    int direction;
                    bool domirror = false;
                    bool dovmirror = false;

                    // Style comes from the two previous cells and the new one: Rightangle when
                    // both the last step and this step change x, Corner when both change y,
                    // otherwise Straight with mirror flags.
                    if (previousGridLocation.x != previousGridLocationII.x && previousGridLocation.x != moveTargets[0].x)
                    {
                        direction = (int)TrailStyles.Rightangle;
                    }
                    else if (previousGridLocation.y != moveTargets[0].y && previousGridLocation.y != previousGridLocationII.y)
                    {
                        direction = (int)TrailStyles.Corner;
                    }
                    else
                    {
                        direction = (int)TrailStyles.Straight;

                        // dovmirror is set when the last step went to a larger y or this step goes
                        // to a smaller y; domirror likewise for x.
                        if (previousGridLocationII.y < previousGridLocation.y || previousGridLocation.y > moveTargets[0].y)
                        {
                            dovmirror = true;
                        }

                        if (previousGridLocationII.x < previousGridLocation.x || previousGridLocation.x > moveTargets[0].x)
                        {
                            domirror = true;
                        }
                    }

                    // The segment runs from the old cell to the new one, so it is recorded before
                    // gridLocation is overwritten.
                    trailManager.AddTrailData(gridLocation, moveTargets[0], TrailStyles.Player, direction, domirror, dovmirror, 0, 0);
                    drawLocation = wantLocation;
                    gridLocation = moveTargets[0];
                    previousGridLocationII = previousGridLocation;
                    previousGridLocation = moveTargets[0];

                    // Pops the head by shifting the rest down one slot and clearing the last slot.
                    for (int i = 0; i < moveTargetSize - 1; i++)
                    {
                        moveTargets[i] = moveTargets[i + 1];
                    }
                    moveTargets[moveTargetSize - 1] = Vector2.zero;
                    validTargets--;

                    if (!mazeManager.IsTutorialLevel())
                    {
                        spacesMoved++;
                    }

                    // A bear trap drops every queued cell and locks input; a key adds to keys and
                    // calls ForceUnlockDoor.
                    if (obstacleManager.CheckBearTrap(gridLocation))
                    {
                        validTargets = 0;
                        for (int i = 0; i < moveTargetSize; i++) { moveTargets[i] = Vector2.zero; }
                        touchLocked = true;
                        PhoneVibrate();
                    }
                    else if (obstacleManager.CheckKey(gridLocation))
                    {
                        keys++;
                        obstacleManager.ForceUnlockDoor();
                    }

                }
                else
                {
                    Vector2 magVector;
                    magVector = new Vector2(0, 0);
                    magVector.x = toMove; magVector.y = toMove;
                    difference.Normalize();
                    difference = Vector2.Scale(difference, magVector);

                    drawLocation += difference;
                }
            }
        }

        // Reaching the end only counts while the current prisoner is off screen.
        if (gridLocation.x == mazeHeader.xEnd && gridLocation.y == mazeHeader.yEnd && !prisonerManager.IsCurrentPrisonerOnScreen())
        {
            if (MobileHelper.FXEnabled()) { audio.PlayOneShot(sound_map_end); }

            mazeManager.EndReached();
        }

        // Capture is checked on every frame where movement is allowed, whether or not the player
        // moved.
        prisonerManager.CheckForCapture();




    }

    /// <summary>
    /// Draws the sprite 25% larger than a cell, centred horizontally with a quarter of the extra
    /// size above the cell: a 64-pixel cell gives an 80-pixel sprite shifted 8 left and 4 up, plus
    /// any vertical transition offset.
    /// </summary>
    public void DrawPlayer()
    {
        int offsetY = 0;

        if (mazeManager.IsTransitioning())
        {
            offsetY = (int)mazeManager.GetTransitionOffset();
        }

        float sizeMe = mazeHeader.myBoxSize * 1.25f;
        float sizeextra = sizeMe - mazeHeader.myBoxSize;
        float halfextra = sizeextra / 2;
        float halfextra2 = halfextra / 2;

        sa.showMe(drawLocation.x - halfextra,    offsetY + drawLocation.y - halfextra2, sizeMe, sizeMe);
    }

    public Vector2 GetGridLocation()
    {
        return gridLocation;
    }

    public Vector2 GetDrawLocation()
    {
        return drawLocation;
    }

    public int GetSpacesMoved()
    {
        return spacesMoved;
    }

    public void PhoneVibrate()
    {
        iPhoneUtils.Vibrate();
    }
}
