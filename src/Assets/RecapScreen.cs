/*
 * Runs the between-level recap. StartRecap picks one of five pictures at random, records the level
 * number and slides the picture, a continue button and a level/score text box onto the screen.
 * Awake builds four arrays of four entries each: an entry and an exit set for each of two picture
 * layouts, with pictures 0 to 2 using the Left layout and 3 and 4 the Right one. Update advances
 * the array matching rState and recapIndex and blocks touches while it moves. A continue touch
 * broadcasts GoToNextLevelSet1 and starts the exit, and GoToNextLevelSet2 follows once the exit
 * ends.
 */
using UnityEngine;

public class RecapScreen : MonoBehaviour {
	private MazeManager mazeManager;
	/// <summary>
	/// True from StartRecap until the exit animation finishes; while true, repeated StartRecap
	/// calls do nothing.
	/// </summary>
	private bool recapped;
	public Texture2D black;
	/// <summary>
	/// Indexed by recapIndex, so at least five textures are needed; index 0 also supplies the
	/// continue button image for every picture.
	/// </summary>
	public Texture2D[] recapImages;
	public Texture2D debugImage;
	private Rect fullScreenAspect;
	
	public AudioClip sound_continue;
	public AudioClip sound_recap;
	
	private Rect continueHitbox;
	private Rect recapTextRect;
	
	private AnimatedRect[] GoAnimationsLeft;
	private AnimatedRect[] ByeAnimationsLeft;
	
	private AnimatedRect[] GoAnimationsRight;
	private AnimatedRect[] ByeAnimationsRight;
	
	public GUIStyle recapStyle;
	public GUIStyle recapStyleMed;
	public GUIStyle recapStyleBig;
	public GUIStyle recapStyleBigger;
	
	/// <summary>
	/// Stays RecapIn after the entry animation ends, which keeps the recap drawn at its final
	/// positions until continue is touched.
	/// </summary>
	private RecapState rState;
	
	/// <summary>
	/// Picks both the picture texture and the layout: values below 3 use the Left arrays, 3 and 4
	/// the Right arrays.
	/// </summary>
	private int recapIndex;
	/// <summary>
	/// Captured once in StartRecap so the label does not change while the recap is shown.
	/// </summary>
	private int currentLevel;
	
	public enum RecapState { None, RecapIn, RecapOut }
	
	// Use this for initialization
	public void Awake()
    {
		// Find the maze manager.
		GameObject tempObject = GameObject.Find( "MazeManager" );
		if (tempObject != null)
		{
				mazeManager = tempObject.GetComponent<MazeManager>();
		}
		
		int screenWidth = 0;
		int screenHeight = 0;
		int screenStart = 0;
		MobileHelper.GetTargetScreenValues(ref screenWidth, ref screenHeight, ref screenStart);
		
		recapped = false;
		rState = RecapState.None;
		
		fullScreenAspect = new Rect(screenStart, 0, screenWidth, screenHeight);
		
		continueHitbox.x = screenStart + screenWidth * 0.49f;
		continueHitbox.y = screenHeight * 0.854f;
		continueHitbox.width = screenWidth * 0.425f;
		continueHitbox.height = screenHeight * 0.09f;
		
		recapTextRect.x = screenStart;
		recapTextRect.y = screenHeight * 0.792f;
		// Integer division: a 641-pixel width gives 320.
		recapTextRect.width = screenWidth/2;
		// Integer division truncates before multiplying: 1000 / 24 = 41, times 3 gives 123, where
		// 1000 * 3 / 24 would give 125.
		recapTextRect.height = screenHeight/24*3;
		
		// Left layout: entry 0 is a wide left panel that drops from above, entry 1 fills the rest
		// and slides in from the right edge, entry 2 is the continue button and entry 3 the text
		// box.
		GoAnimationsLeft = new AnimatedRect[4];
		
		GoAnimationsLeft[0].SourceRect = MobileHelper.ToUVRect(new Rect(0, 64, 430, 960), 1024);
		GoAnimationsLeft[0].SourceRectWP7 = MobileHelper.ToUVRectXY(new Rect(0,0,322,720), 480, 720);
		GoAnimationsLeft[0].Size = new Vector2(fullScreenAspect.width*0.672f, fullScreenAspect.height);
		GoAnimationsLeft[0].Start = new Vector2(fullScreenAspect.x, 0-fullScreenAspect.height);
		GoAnimationsLeft[0].Target = new Vector2(fullScreenAspect.x, fullScreenAspect.y);
		GoAnimationsLeft[0].startTimeDelay = 0.0f;
		GoAnimationsLeft[0].startMoveTimer = 0.35f;
		
		
		GoAnimationsLeft[1].SourceRect = MobileHelper.ToUVRect(new Rect(431, 64, 209, 960), 1024);
		GoAnimationsLeft[1].SourceRectWP7 = MobileHelper.ToUVRectXY(new Rect(323,0,157,720), 480, 720);
		// The remaining width gets one extra pixel so the two panels overlap: at 640 wide, entry 0
		// is 430.08 and entry 1 is 640 - 430.08 + 1 = 210.92.
		GoAnimationsLeft[1].Size = new Vector2(fullScreenAspect.width - GoAnimationsLeft[0].Size.x + 1, fullScreenAspect.height);
		GoAnimationsLeft[1].Start = new Vector2(Screen.width, fullScreenAspect.y);
		// Lands right where entry 0 ends: its left edge plus its width.
		GoAnimationsLeft[1].Target = new Vector2(GoAnimationsLeft[0].Start.x + GoAnimationsLeft[0].Size.x, fullScreenAspect.y);
		GoAnimationsLeft[1].startTimeDelay = 0.0f;
		GoAnimationsLeft[1].startMoveTimer = 0.35f;
		
		
		GoAnimationsLeft[2].SourceRect = MobileHelper.ToUVRect(new Rect(732, 107, 272, 86), 1024);
		GoAnimationsLeft[2].Size = new Vector2(continueHitbox.width, continueHitbox.height);
		GoAnimationsLeft[2].Start = new Vector2(continueHitbox.x, Screen.height);
		GoAnimationsLeft[2].Target = new Vector2(continueHitbox.x, continueHitbox.y);
		// The 0.35 s delay equals the panel move time, so the button and text rise from the bottom
		// only after the panels have landed.
		GoAnimationsLeft[2].startTimeDelay = 0.35f;
		GoAnimationsLeft[2].startMoveTimer = 0.15f;
		
		
		// An empty source rect; this entry is never passed to DrawTexture, and DrawMenu reads only
		// its Current and Size to place the level and score labels.
		GoAnimationsLeft[3].SourceRect = new Rect(0,0,0,0);
		GoAnimationsLeft[3].Size = new Vector2(recapTextRect.width, recapTextRect.height);
		GoAnimationsLeft[3].Start = new Vector2(recapTextRect.x, Screen.height);
		GoAnimationsLeft[3].Target = new Vector2(recapTextRect.x, recapTextRect.y);
		GoAnimationsLeft[3].startTimeDelay = 0.35f;
		GoAnimationsLeft[3].startMoveTimer = 0.15f;
		
		MainMenu.ResetAnimRects(ref GoAnimationsLeft);
		
		ByeAnimationsLeft = new AnimatedRect[4];
		
		// Each exit entry swaps the entry's Start and Target, so pieces leave along the path they
		// entered.
		for (int i = 0; i < ByeAnimationsLeft.Length; i++)
		{
			ByeAnimationsLeft[i].SourceRect = GoAnimationsLeft[i].SourceRect;
			ByeAnimationsLeft[i].Size = GoAnimationsLeft[i].Size;
			ByeAnimationsLeft[i].Start = GoAnimationsLeft[i].Target;
			ByeAnimationsLeft[i].Target = GoAnimationsLeft[i].Start;
		}
		
		// Reverse order on exit: the button and text drop away over 0.15 s first, then the panels
		// start after a 0.15 s delay.
		ByeAnimationsLeft[0].startTimeDelay = 0.15f;
		ByeAnimationsLeft[0].startMoveTimer = 0.25f;
		
		
		ByeAnimationsLeft[1].startTimeDelay = 0.15f;
		ByeAnimationsLeft[1].startMoveTimer = 0.25f;
		
		
		ByeAnimationsLeft[2].startTimeDelay = 0.0f;
		ByeAnimationsLeft[2].startMoveTimer = 0.15f;
		
		
		ByeAnimationsLeft[3].startTimeDelay = 0.0f;
		ByeAnimationsLeft[3].startMoveTimer = 0.15f;
		
		MainMenu.ResetAnimRects(ref ByeAnimationsLeft);
		
		// Right layout: a narrow 0.266-width panel slides in from the left, and the remainder
		// drops from above beside it.
		GoAnimationsRight = new AnimatedRect[4];
		
		GoAnimationsRight[0].SourceRect = MobileHelper.ToUVRect(new Rect(0, 64, 170, 960), 1024);
		GoAnimationsRight[0].SourceRectWP7 = MobileHelper.ToUVRectXY(new Rect(0,0,127,720), 480, 720);
		GoAnimationsRight[0].Size = new Vector2(fullScreenAspect.width*0.266f, fullScreenAspect.height);
		GoAnimationsRight[0].Start = new Vector2(0-Screen.width, fullScreenAspect.y);
		GoAnimationsRight[0].Target = new Vector2(fullScreenAspect.x, fullScreenAspect.y);
		GoAnimationsRight[0].startTimeDelay = 0.0f;
		GoAnimationsRight[0].startMoveTimer = 0.35f;
		
		
		GoAnimationsRight[1].SourceRect = MobileHelper.ToUVRect(new Rect(171, 64, 469, 960), 1024);
		GoAnimationsRight[1].SourceRectWP7 = MobileHelper.ToUVRectXY(new Rect(128,0,352,720), 480, 720);
		GoAnimationsRight[1].Size = new Vector2(fullScreenAspect.width - GoAnimationsRight[0].Size.x + 1, fullScreenAspect.height);
		// Starts one screen height above its target, in the column right of entry 0's final
		// position.
		GoAnimationsRight[1].Start = new Vector2(GoAnimationsRight[0].Target.x + GoAnimationsRight[0].Size.x, fullScreenAspect.y - Screen.height);
		GoAnimationsRight[1].Target = new Vector2(GoAnimationsRight[0].Target.x + GoAnimationsRight[0].Size.x, fullScreenAspect.y);
		GoAnimationsRight[1].startTimeDelay = 0.0f;
		GoAnimationsRight[1].startMoveTimer = 0.35f;
		
		
		GoAnimationsRight[2].SourceRect = MobileHelper.ToUVRect(new Rect(732, 107, 272, 86), 1024);
		GoAnimationsRight[2].Size = new Vector2(continueHitbox.width, continueHitbox.height);
		GoAnimationsRight[2].Start = new Vector2(continueHitbox.x, Screen.height);
		GoAnimationsRight[2].Target = new Vector2(continueHitbox.x, continueHitbox.y);
		GoAnimationsRight[2].startTimeDelay = 0.35f;
		GoAnimationsRight[2].startMoveTimer = 0.15f;
		
		
		GoAnimationsRight[3].SourceRect = new Rect(0,0,0,0);
		GoAnimationsRight[3].Size = new Vector2(recapTextRect.width, recapTextRect.height);
		GoAnimationsRight[3].Start = new Vector2(recapTextRect.x, Screen.height);
		GoAnimationsRight[3].Target = new Vector2(recapTextRect.x, recapTextRect.y);
		GoAnimationsRight[3].startTimeDelay = 0.35f;
		GoAnimationsRight[3].startMoveTimer = 0.15f;
		
		MainMenu.ResetAnimRects(ref GoAnimationsRight);
		
		ByeAnimationsRight = new AnimatedRect[4];
		
		for (int i = 0; i < ByeAnimationsRight.Length; i++)
		{
			ByeAnimationsRight[i].SourceRect = GoAnimationsRight[i].SourceRect;
			ByeAnimationsRight[i].Size = GoAnimationsRight[i].Size;
			ByeAnimationsRight[i].Start = GoAnimationsRight[i].Target;
			ByeAnimationsRight[i].Target = GoAnimationsRight[i].Start;
		}
		
		ByeAnimationsRight[0].startTimeDelay = 0.15f;
		ByeAnimationsRight[0].startMoveTimer = 0.25f;
		
		
		ByeAnimationsRight[1].startTimeDelay = 0.15f;
		ByeAnimationsRight[1].startMoveTimer = 0.25f;
		
		
		ByeAnimationsRight[2].startTimeDelay = 0.0f;
		ByeAnimationsRight[2].startMoveTimer = 0.15f;
		
		
		ByeAnimationsRight[3].startTimeDelay = 0.0f;
		ByeAnimationsRight[3].startMoveTimer = 0.15f;
		
		MainMenu.ResetAnimRects(ref ByeAnimationsRight);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		bool bUpdatingAnimRects = false;
	
		if (recapped)
		{
			if (rState == RecapState.RecapIn)
			{				
				// The same recapIndex test as DrawMenu, so the array being advanced is the one
				// being drawn.
				if (recapIndex < 3)
				{
					bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref GoAnimationsLeft);
				}
				else
				{
					bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref GoAnimationsRight);
				}
			}
			if (rState == RecapState.RecapOut)
			{
				if (recapIndex < 3)
				{
					bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref ByeAnimationsLeft);
				}
				else
				{
					bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref ByeAnimationsRight);
				}
				// The exit set has finished: the recap ends and the second next-level message is
				// sent.
				if (bUpdatingAnimRects == false)
				{
					rState = RecapState.None;
					BroadcastMessage("GoToNextLevelSet2");
					recapped = false;
				}
			}
		}
		
		if (bUpdatingAnimRects)	// If we're moving the animated rects, don't let the input control anything since they're in motion
			return;
		
		Vector2 vInput = MobileHelper.GetFirstTouchPositionBegan();
		
		// Touches count only once the current animation has stopped; after the exit begins, its
		// motion blocks further touches until the recap ends.
		if (recapped && continueHitbox.Contains(vInput))
		{
			if ( MobileHelper.FXEnabled() ) audio.PlayOneShot(sound_continue);
			// Both exit sets are reset because recapIndex decides which one Update will advance.
			MainMenu.ResetAnimRects(ref ByeAnimationsLeft);
			MainMenu.ResetAnimRects(ref ByeAnimationsRight);
			rState = RecapState.RecapOut;
			BroadcastMessage("GoToNextLevelSet1");
		}
	}
	
	public void DrawMenu()
	{
		if (recapped)
		{
			GUIStyle myStyle;
			GUIStyle myStyleSmall;
			// Text styles follow screen height: 480 or less uses the smallest, 481 to 800 the
			// medium, and above that the big. The score style is always one step larger than the
			// level style, so at 800 they are recapStyleMed and recapStyleBig.
			if (Screen.height <= 480)
			{
				myStyle = recapStyle;
				myStyleSmall = recapStyleMed;
			}
			else if(Screen.height <= 800)
			{
				myStyle = recapStyleMed;
				myStyleSmall = recapStyleBig;
			}
			else
			{
				myStyle = recapStyleBig;
				myStyleSmall = recapStyleBigger;
			}
			
			
			AnimatedRect[] tempGoAnimations;
			AnimatedRect[] tempByeAnimations;
			if (recapIndex < 3)
			{
				tempGoAnimations = GoAnimationsLeft;
				tempByeAnimations = ByeAnimationsLeft;
			}
			else
			{
				tempGoAnimations = GoAnimationsRight;
				tempByeAnimations = ByeAnimationsRight;
			}
			
			if (rState == RecapState.RecapIn)
			{				
				// Only entries 0 to 2 are drawn as textures; entry 2, the continue button, always
				// comes from recapImages[0], while the panels come from the chosen picture.
				for (int i = 0; i < 3; i++)
				{
					if (i == 2)
					{
						Graphics.DrawTexture(new Rect(tempGoAnimations[i].Current.x, 
													  tempGoAnimations[i].Current.y, 
													  tempGoAnimations[i].Size.x, 
													  tempGoAnimations[i].Size.y),
											 recapImages[0],
											 tempGoAnimations[i].SourceRect, 0, 0, 0, 0);
					}
					else
					{
						Graphics.DrawTexture(new Rect(tempGoAnimations[i].Current.x, 
													  tempGoAnimations[i].Current.y, 
													  tempGoAnimations[i].Size.x, 
													  tempGoAnimations[i].Size.y),
											 recapImages[recapIndex],
											 tempGoAnimations[i].SourceRect, 0, 0, 0, 0);
					}
				}
				
				// The level and score caption sits in entry 3's rect, and the score value is drawn
				// one rect height below it, moving with the same animation.
				GUI.Label(new Rect(tempGoAnimations[3].Current.x, 
								   tempGoAnimations[3].Current.y, 
								   tempGoAnimations[3].Size.x,
								   tempGoAnimations[3].Size.y), "LEVEL " + currentLevel + "\n\nSCORE:", myStyle);
				GUI.Label(new Rect(tempGoAnimations[3].Current.x, 
								   tempGoAnimations[3].Current.y + tempGoAnimations[3].Size.y, 
								   tempGoAnimations[3].Size.x,
								   tempGoAnimations[3].Size.y), "" + MobileHelper.ThousandsFormat(mazeManager.GetScore()), myStyleSmall );
			}
			else if (rState == RecapState.RecapOut)
			{
				for (int i = 0; i < 3; i++)
				{
					if (i == 2)
					{
						Graphics.DrawTexture(new Rect(tempByeAnimations[i].Current.x, 
													  tempByeAnimations[i].Current.y, 
													  tempByeAnimations[i].Size.x, 
													  tempByeAnimations[i].Size.y),
											 recapImages[0],
											 tempByeAnimations[i].SourceRect, 0, 0, 0, 0);
					}
					else
					{
						Graphics.DrawTexture(new Rect(tempByeAnimations[i].Current.x, 
													  tempByeAnimations[i].Current.y, 
													  tempByeAnimations[i].Size.x, 
													  tempByeAnimations[i].Size.y),
											 recapImages[recapIndex],
											 tempByeAnimations[i].SourceRect, 0, 0, 0, 0);
					}
				}
				
				GUI.Label(new Rect(tempByeAnimations[3].Current.x, 
								   tempByeAnimations[3].Current.y, 
								   tempByeAnimations[3].Size.x,
								   tempByeAnimations[3].Size.y), "LEVEL " + currentLevel + "\n\nSCORE:", myStyle);
				GUI.Label(new Rect(tempByeAnimations[3].Current.x, 
								   tempByeAnimations[3].Current.y + tempByeAnimations[3].Size.y, 
								   tempByeAnimations[3].Size.x,
								   tempByeAnimations[3].Size.y), "" + MobileHelper.ThousandsFormat(mazeManager.GetScore()), myStyleSmall );
			}
		}
	}
	
	public void StartRecap()
	{
		// The guard stops a second call from restarting the animation or picking a new picture
		// mid-recap.
		if (recapped == false)
		{
			rState = RecapState.RecapIn;
			
			// Both entry sets are reset because the layout is decided only by the random pick made
			// below.
			MainMenu.ResetAnimRects(ref GoAnimationsLeft);
			MainMenu.ResetAnimRects(ref GoAnimationsRight);
			
			if ( MobileHelper.FXEnabled() ) audio.PlayOneShot(sound_recap);
			
			recapped = true;
			// The integer overload excludes its upper bound, so recapIndex is 0 to 4, one index
			// per picture.
			recapIndex = Random.Range(0,5);
			currentLevel = mazeManager.GetLevelNumber();
		}
    }
}
