/*
 * Shows an in-game pause overlay. A touch on the top-left pause area is accepted only while the
 * maze manager reports waiting or playing; it broadcasts Pause and slides six image pieces in from
 * the left. The resume button slides them back out, and Resume is broadcast only once that exit
 * animation ends. Start builds the layout rectangles and both animation arrays from MobileHelper's
 * target screen values, Update advances whichever array matches pState and ignores touches while
 * it moves, and DrawMenu paints the current frame from pauseImage.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	/// <summary>
	/// Looked up in Awake by scene object name; stays null when no object named MazeManager exists.
	/// </summary>
	private MazeManager mazeManager;
	/// <summary>
	/// Stays true through the whole exit animation and is cleared only when that animation
	/// finishes, so Resume arrives after the overlay has left the screen.
	/// </summary>
	private bool paused;
	
	public Texture2D pauseImage;
	public Texture2D debugImage;
	private Rect displayRect;

	public AudioClip sound_pause;
	public AudioClip sound_resume;
	public AudioClip sound_quit;
	
	private Rect pauseHitbox;
	private float pauseHeight;
	private Rect resumeHitbox;
	private Rect mainMenuHitbox;
	
	private Rect pausedText;
	private Rect audioIcon;
	
	private AnimatedRect[] PauseAnimationsIn;
	private AnimatedRect[] PauseAnimationsOut;
	
	/// <summary>
	/// Chooses which array Update advances and DrawMenu draws; it stays PauseIn after the entry
	/// animation ends, which keeps the menu drawn at its final positions.
	/// </summary>
	private PauseState pState;
	
	public enum PauseState { None, PauseIn, PauseOut }
	
	public void Awake()
    {
		// Find the maze manager.
		GameObject tempObject = GameObject.Find( "MazeManager" );
		if (tempObject != null)
		{
				mazeManager = tempObject.GetComponent<MazeManager>();
		}
        // Don't let the application start in a paused state if the game was paused and closed
        Time.timeScale = 1;
    }

	// Use this for initialization
	public void Start () {
		int screenWidth = 0;
		int screenHeight = 0;
		int screenStart = 0;
		MobileHelper.GetTargetScreenValues(ref screenWidth, ref screenHeight, ref screenStart);
		
		// The cast truncates: a 960-pixel target height gives 960 / 17.45 = 55.01, so 55.
		pauseHeight = (int)(screenHeight / 17.45);
		
		paused = false;
		
		// Every x position below is offset by screenStart, so the layout sits inside the target
		// area rather than at the raw screen edge.
		displayRect = new Rect(screenStart, 0, screenWidth, screenHeight);
		
		pauseHitbox.x = screenStart;
		pauseHitbox.y = 0;
		pauseHitbox.width = screenWidth * 0.167f;
		pauseHitbox.height = pauseHeight;
		
		pausedText.x = screenStart + screenWidth * 0.083f;
		pausedText.y = screenHeight * 0.100f;
		pausedText.width = screenWidth * 0.5f;
		pausedText.height = screenHeight * 0.1f;
		
		resumeHitbox.x = screenStart + screenWidth * 0.167f;
		resumeHitbox.y = screenHeight * 0.25f;
		// displayRect.width equals screenWidth here, so this matches the fractions used elsewhere.
		resumeHitbox.width = displayRect.width * 0.334f;
		resumeHitbox.height = screenHeight * 0.1f;
		
		mainMenuHitbox.x = screenStart + screenWidth * 0.167f;
		mainMenuHitbox.y = screenHeight * 0.4f;
		mainMenuHitbox.width = displayRect.width * 0.334f;
		mainMenuHitbox.height = screenHeight * 0.1f;
		
		audioIcon.x = screenStart + screenWidth * 0.083f;
		audioIcon.y = screenHeight * 0.875f;
		audioIcon.width = screenWidth * 0.1f;
		// Height copies width so the icon stays square whatever the aspect ratio.
		audioIcon.height = audioIcon.width;
		
		PauseAnimationsIn = new AnimatedRect[6];
		
		// Each entry starts one full screen width to the left and slides to its layout position;
		// after the 0.2 s background move the other pieces follow about 0.1 s apart.
		PauseAnimationsIn[0].SourceRect = MobileHelper.ToUVRect(new Rect(0, 64, 640, 960), 1024);
		PauseAnimationsIn[0].Size = new Vector2(displayRect.width, displayRect.height);
		PauseAnimationsIn[0].Start = new Vector2(0-Screen.width, displayRect.y);
		PauseAnimationsIn[0].Target = new Vector2(displayRect.x, displayRect.y);
		
		PauseAnimationsIn[0].startTimeDelay = 0.0f;
		PauseAnimationsIn[0].startMoveTimer = 0.2f;
		
		
		PauseAnimationsIn[1].SourceRect = MobileHelper.ToUVRect(new Rect(663, 395, 361, 79), 1024);
		PauseAnimationsIn[1].Size = new Vector2(pausedText.width, pausedText.height);
		PauseAnimationsIn[1].Start = new Vector2(0-Screen.width, pausedText.y);
		PauseAnimationsIn[1].Target = new Vector2(pausedText.x, pausedText.y);
		
		PauseAnimationsIn[1].startTimeDelay = 0.2f;
		PauseAnimationsIn[1].startMoveTimer = 0.2f;
		
		
		PauseAnimationsIn[2].SourceRect = MobileHelper.ToUVRect(new Rect(727, 245, 273, 96), 1024);
		PauseAnimationsIn[2].Size = new Vector2(resumeHitbox.width, resumeHitbox.height);
		PauseAnimationsIn[2].Start = new Vector2(0-Screen.width, resumeHitbox.y);
		PauseAnimationsIn[2].Target = new Vector2(resumeHitbox.x, resumeHitbox.y);
		
		PauseAnimationsIn[2].startTimeDelay = 0.3f;
		PauseAnimationsIn[2].startMoveTimer = 0.2f;
		
		
		PauseAnimationsIn[3].SourceRect = MobileHelper.ToUVRect(new Rect(727, 88, 273, 96), 1024);
		PauseAnimationsIn[3].Size = new Vector2(mainMenuHitbox.width, mainMenuHitbox.height);
		PauseAnimationsIn[3].Start = new Vector2(0-Screen.width, mainMenuHitbox.y);
		PauseAnimationsIn[3].Target = new Vector2(mainMenuHitbox.x, mainMenuHitbox.y);
		
		PauseAnimationsIn[3].startTimeDelay = 0.4f;
		PauseAnimationsIn[3].startMoveTimer = 0.2f;
		
		
		// Entries 4 and 5 are two states of the audio icon at the same place; DrawMenu shows 4
		// while music is enabled and 5 otherwise, so 5 copies all of 4's motion.
		PauseAnimationsIn[4].SourceRect = MobileHelper.ToUVRect(new Rect(925, 517, 64, 64), 1024);
		PauseAnimationsIn[4].Size = new Vector2(audioIcon.width, audioIcon.height);
		PauseAnimationsIn[4].Start = new Vector2(0-Screen.width, audioIcon.y);
		PauseAnimationsIn[4].Target = new Vector2(audioIcon.x, audioIcon.y);
		
		PauseAnimationsIn[4].startTimeDelay = 0.5f;
		PauseAnimationsIn[4].startMoveTimer = 0.2f;
		
		
		PauseAnimationsIn[5].SourceRect = MobileHelper.ToUVRect(new Rect(696, 517, 64, 64), 1024);
		PauseAnimationsIn[5].Size = PauseAnimationsIn[4].Size;
		PauseAnimationsIn[5].Start = PauseAnimationsIn[4].Start;
		PauseAnimationsIn[5].Target = PauseAnimationsIn[4].Target;
		
		PauseAnimationsIn[5].startTimeDelay = PauseAnimationsIn[4].startTimeDelay;
		PauseAnimationsIn[5].startMoveTimer = PauseAnimationsIn[4].startMoveTimer;

		MainMenu.ResetAnimRects(ref PauseAnimationsIn);



		PauseAnimationsOut = new AnimatedRect[6];
		
		// The exit set reuses each piece's image and size and swaps Start and Target, so every
		// piece leaves along the path it entered.
		for (int i = 0; i < PauseAnimationsIn.Length; i++)
		{
			PauseAnimationsOut[i].SourceRect = PauseAnimationsIn[i].SourceRect;
			PauseAnimationsOut[i].Size = PauseAnimationsIn[i].Size;
			PauseAnimationsOut[i].Start = PauseAnimationsIn[i].Target;
			PauseAnimationsOut[i].Target = PauseAnimationsIn[i].Start;
		}
		
		// Exit delays are reversed: the buttons and icon leave at once, the title at 0.1 s, resume
		// at 0.2 s and the background last at 0.3 s.
		PauseAnimationsOut[0].startTimeDelay = 0.3f;
		PauseAnimationsOut[0].startMoveTimer = 0.1f;
		
		
		PauseAnimationsOut[1].startTimeDelay = 0.1f;
		PauseAnimationsOut[1].startMoveTimer = 0.2f;
		
		
		PauseAnimationsOut[2].startTimeDelay = 0.2f;
		PauseAnimationsOut[2].startMoveTimer = 0.2f;
		
		
		PauseAnimationsOut[3].startTimeDelay = 0.0f;
		PauseAnimationsOut[3].startMoveTimer = 0.2f;
		
		
		PauseAnimationsOut[4].startTimeDelay = 0.0f;
		PauseAnimationsOut[4].startMoveTimer = 0.2f;
		
		
		PauseAnimationsOut[5].startTimeDelay = 0.0f;
		PauseAnimationsOut[5].startMoveTimer = 0.2f;
		
		MainMenu.ResetAnimRects(ref PauseAnimationsOut);
	}
	
	// Update is called once per frame
	public void Update () {
		bool bUpdatingAnimRects = false;
	
		if (paused)
		{
			if (pState == PauseState.PauseIn)
			{
				bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref PauseAnimationsIn);
			}
			
			if (pState == PauseState.PauseOut)
			{
					bUpdatingAnimRects = MainMenu.UpdateAnimRects(ref PauseAnimationsOut);
					// When the exit animation reports no more movement, the pause ends; until then
					// paused stays true and the overlay keeps drawing.
					if (bUpdatingAnimRects == false)
					{
						paused = false;
						BroadcastMessage("Resume");
						pState = PauseState.None;
					}
			}
		}
		
		if (bUpdatingAnimRects)	// If we're moving the animated rects, don't let the input control anything since they're in motion
			return;
		
		Vector2 vInput = MobileHelper.GetFirstTouchPositionBegan();
		
		// The pause hitbox includes the origin when screenStart is 0, so a zero position is
		// excluded from starting a pause.
		if ((!paused) && pauseHitbox.Contains(vInput) && (vInput.x != 0 || vInput.y != 0))
		{
            // Pausing is refused in any other maze state, so the touch falls through with nothing
            // changed.
            if ( mazeManager.IsWaiting() || mazeManager.IsPlaying() )
            { 			
			    // Resetting before each pause restarts the pieces from off-screen rather than from
			    // where a previous pause left them.
			    MainMenu.ResetAnimRects(ref PauseAnimationsIn);
			    pState = PauseState.PauseIn;
			
			    paused = true;
			    // Send notice that pause has begun - this is picked up and sent to the necessary objects
    			BroadcastMessage("Pause");
			
			    if ( MobileHelper.FXEnabled() ) audio.PlayOneShot(sound_pause);
            }
		}

		// Resume only starts the exit animation; the PauseOut branch above clears paused and
		// broadcasts Resume once it completes.
		if ( paused && resumeHitbox.Contains(vInput) )
		{
			pState = PauseState.PauseOut;
			MainMenu.ResetAnimRects(ref PauseAnimationsOut);
			if ( MobileHelper.FXEnabled() ) audio.PlayOneShot(sound_resume);
		}
		
		if ( paused && mainMenuHitbox.Contains(vInput) )
		{
			if ( MobileHelper.FXEnabled() ) audio.PlayOneShot(sound_quit);
			// Leaves straight for the main menu scene, with no exit animation and no Resume
			// broadcast.
			Application.LoadLevel("MainMenu");
		}
		
		// The touch area grows by 20 pixels on every side: a 64-pixel icon at (53, 840) becomes a
		// 104-pixel square at (33, 820).
		Rect touchableAudioIcon = new Rect(audioIcon.x-20, audioIcon.y-20, audioIcon.width+40, audioIcon.height+40);
		if ( paused && touchableAudioIcon.Contains(vInput) )
		{
			// Toggles by passing the inverse of the current music setting, and DrawMenu swaps the
			// icon image to match.
			if ( MobileHelper.MusicEnabled() )
			{
				MobileHelper.EnableAudio(false);
			}
			else
			{
				MobileHelper.EnableAudio(true);
			}
		}
	}
	
	public void DrawMenu()
	{
		// Nothing is drawn while unpaused; during PauseOut the exit array is drawn until Update
		// clears paused.
		if (paused)
		{
			if (pState == PauseState.PauseIn)
			{			
				for (int i = 0; i < PauseAnimationsIn.Length; i++)
				{
					// Only one of the two audio icons is drawn, picked by the current music
					// setting.
					if ( MobileHelper.MusicEnabled() && i == 5 ) continue;
					if ( !MobileHelper.MusicEnabled() && i == 4 ) continue;
						
					Graphics.DrawTexture(new Rect(PauseAnimationsIn[i].Current.x, 
												  PauseAnimationsIn[i].Current.y, 
												  PauseAnimationsIn[i].Size.x, 
												  PauseAnimationsIn[i].Size.y),
										 pauseImage,
										 PauseAnimationsIn[i].SourceRect, 0, 0, 0, 0);
				}
			}
			else if (pState == PauseState.PauseOut)
			{			
				for (int i = 0; i < PauseAnimationsOut.Length; i++)
				{
					if ( MobileHelper.MusicEnabled() && i == 5 ) continue;
					if ( !MobileHelper.MusicEnabled() && i == 4 ) continue;
						
					Graphics.DrawTexture(new Rect(PauseAnimationsOut[i].Current.x, 
												  PauseAnimationsOut[i].Current.y, 
												  PauseAnimationsOut[i].Size.x, 
												  PauseAnimationsOut[i].Size.y),
										 pauseImage,
										 PauseAnimationsOut[i].SourceRect, 0, 0, 0, 0);
				}
			}
		}
	}
	
	public void OnApplicationPause()
	{
		// Enters the same paused state as a touch, but without sound, and skips it when already
		// paused, when the maze is in its recap, or when no maze manager was found.
		if (mazeManager != null && paused == false && mazeManager.IsRecapped() == false)
		{
			// The arrays are built in Start, so this guard covers a call that comes before Start
			// has run.
			if (PauseAnimationsIn != null)
				MainMenu.ResetAnimRects(ref PauseAnimationsIn);
			pState = PauseState.PauseIn;
			
			paused = true;
			// Send notice that pause has begun - this is picked up and sent to the necessary objects
			BroadcastMessage("Pause");
		}
	}
}
