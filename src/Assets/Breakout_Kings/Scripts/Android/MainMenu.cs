/*
 * Builds an animated three-screen touch menu: a main screen, a how-to-play page and a get-ready
 * page. Each screen is made of texture-atlas pieces that slide from off-screen start points to
 * their targets. Start lays out button rectangles from the target screen size and fills one
 * AnimatedRect array per screen. Update advances the current screen's array and reads a touch only
 * once every piece has arrived. A touch sets a sub-state and a short countdown, then switches
 * screens, opens a URL, calls native code or loads the Maze level. OnGUI draws the previous screen
 * and then the current one, so the incoming screen paints over the outgoing one.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MainMenu : MonoBehaviour 
{
	/// <summary>
	/// Entry point in the native libjavabridge library, called when the OFChosen countdown runs
	/// out.
	/// </summary>
	[DllImport("libjavabridge", EntryPoint = "launchOpenFeint")]
	private static extern void launchOpenFeint();
	
	/// <summary>
	/// Screens. None is only the starting value of pState, and DrawMenus draws nothing for it.
	/// </summary>
	public enum MenuState {None, Main,HowToPlay,GetReady}
	/// <summary>
	/// A choice waiting out its countdown. Touches are only tested while the sub-state is None.
	/// </summary>
	public enum MenuSubState{None,StartChosen,HTPChosen, VideoChosen, OFChosen,BackChosen};
	/// <summary>
	/// mState is the screen that is updated, takes input and is drawn on top. pState is the screen
	/// before it, which is still drawn underneath.
	/// </summary>
	MenuState mState = MenuState.None;
	MenuState pState = MenuState.None;
	
	public Texture2D mainMenuBG;
	public Texture2D howToPlay;
	public Texture2D getReady;
	public Texture2D debugButton;
	
	public AudioClip button_select;
	public AudioClip button_back;
	
	public AudioClip loop_intro;
	public AudioClip loop_menu;

	/// <summary>
	/// Index positions matter: DrawMenus and the layout code refer to specific slots, such as
	/// GoAnimations 1 for the go button and 2 for the loading label.
	/// </summary>
	private AnimatedRect[] MainAnimations;
	private AnimatedRect[] HTPAnimations;
	private AnimatedRect[] GoAnimations;
	
	Rect startGameButton, howToPlayButton;
	/// <summary>
	/// Touch rectangles. The four bottom-row ones are enlarged at the end of Start, after their
	/// drawn sizes are copied, so only the hit area grows.
	/// </summary>
	Rect openFeintButton, sneakpeak, ae, facebook;
	Rect howToBackButton;
	Rect goButton;
	Rect loadingRect;
	Rect fullScreenAspect;
	
	Rect LogoRect;

	/// <summary>
	/// Seconds between a selection and acting on it, counted down with Time.deltaTime in
	/// menuSubTimer.
	/// </summary>
	const float timedelay = 0.5f;
	
	MenuSubState mSubState = MenuSubState.None;
	
	float menuSubTimer = 0f;
	
	public GUIStyle typeStyle;
	public GUIStyle typeStyleMed;
	public GUIStyle typeStyleBig;
	// Use this for initialization
	void Start ()
	{
		int adjustedWidth = 0;
		int adjustedHeight = 0;
		int xoffset = 0;
		// Fills the three values by ref. Every x below adds xoffset, so the whole layout shifts
		// horizontally by it.
		MobileHelper.GetTargetScreenValues(ref adjustedWidth, ref adjustedHeight, ref xoffset);
		
		
		// With a time scale of zero, Time.deltaTime would be zero and every animation and
		// countdown here would stall.
		Time.timeScale = 1;
		pState = MenuState.None;
		mState = MenuState.Main;
		mSubState = MenuSubState.None;
		fullScreenAspect.x = xoffset;
		fullScreenAspect.y = 0;
		fullScreenAspect.width = adjustedWidth;
		fullScreenAspect.height = adjustedHeight;
		// Integer division truncates before the multiply. With width 500, 500/32 is 15, so x is
		// offset + 60 rather than 62.5.
		startGameButton.x = xoffset + adjustedWidth/32*4;
		startGameButton.y = adjustedHeight * 0.812f;
		startGameButton.width = adjustedWidth * 0.288f;
		startGameButton.height = adjustedHeight * 0.083f;
		
		howToPlayButton.x = xoffset + adjustedWidth/32*15;
		howToPlayButton.y = adjustedHeight * 0.812f;
		howToPlayButton.width = adjustedWidth * 0.43f;
		howToPlayButton.height = adjustedHeight * 0.083f;
		
		// Centred: with width 480, x is 240 - 80 = 160 and the width is 80*2 = 160, so the button
		// spans 160 to 320 around the centre at 240.
		howToBackButton.x = xoffset + adjustedWidth/2 - adjustedWidth/6;
		howToBackButton.y = adjustedHeight/24*22;
		howToBackButton.width = adjustedWidth/6*2;
		howToBackButton.height = adjustedHeight/14;
		
		openFeintButton.x = xoffset;
		// Subtracting the row's own height from the full height puts this bottom row flush with
		// the lower edge. The next three buttons do the same.
		openFeintButton.y = adjustedHeight - adjustedHeight * 0.084f;
		openFeintButton.width = adjustedWidth * 0.157f;
		openFeintButton.height = adjustedHeight * 0.084f;
		
		sneakpeak.x = xoffset + adjustedWidth * 0.206f;
		sneakpeak.y = adjustedHeight - adjustedHeight * 0.084f;
		sneakpeak.width = adjustedWidth * 0.296f;
		sneakpeak.height = adjustedHeight * 0.084f;
		
		ae.x = xoffset + adjustedWidth * 0.512f;
		ae.y = adjustedHeight - adjustedHeight * 0.084f;
		ae.width = adjustedWidth * 0.296f;
		ae.height = adjustedHeight * 0.084f;
		
		facebook.x = xoffset + adjustedWidth * 0.853f;
		facebook.y = adjustedHeight - adjustedHeight * 0.084f;
		facebook.width = adjustedWidth * 0.14f;
		facebook.height = adjustedHeight * 0.084f;
		
		goButton.x = xoffset + adjustedWidth *0.375f;
		goButton.y = adjustedHeight * 0.875f;
		goButton.width = adjustedWidth * 0.250f;
		goButton.height = adjustedHeight * 0.1f;

		loadingRect.x = xoffset + adjustedWidth *0.370f;
		loadingRect.y = adjustedHeight * 0.895f;
		loadingRect.width = adjustedWidth * 0.250f;
		loadingRect.height = adjustedHeight * 0.050f;
		
		LogoRect.x = xoffset;
		LogoRect.y = 0f;
		LogoRect.width = adjustedWidth;
		LogoRect.height = adjustedHeight * 0.167f;
		
		// The first three slices are vertical strips that form the background below the logo.
		// Slice 3 is the logo, 4 and 5 are the two main buttons, and 6 to 9 are the bottom row.
		// Rising delays make the pieces land one after another. Each ToUVRect result is passed as
		// the normalized source rectangle to Graphics.DrawTexture.
		MainAnimations = new AnimatedRect[10];
		MainAnimations[0].SourceRect = MobileHelper.ToUVRect(new Rect(0f,64f, 110,800f),1024f);
		MainAnimations[0].Size = new Vector2(fullScreenAspect.width * 0.174f,fullScreenAspect.height * 0.834f);
		// Screen.height starts the piece just below the visible area. The middle strip starts at
		// minus the height instead, so it drops from above while the side strips rise.
		MainAnimations[0].Start = new Vector2(fullScreenAspect.x,Screen.height);
		MainAnimations[0].Target = new Vector2(fullScreenAspect.x,fullScreenAspect.height * 0.167f);
		MainAnimations[0].startTimeDelay = 0f;
		MainAnimations[0].startMoveTimer = 0.5f;		
		MainAnimations[1].SourceRect = MobileHelper.ToUVRect(new Rect(110f,64f, 420,800f),1024f);	
		// The middle strip takes the full width minus both side strips.
		MainAnimations[1].Size = new Vector2(fullScreenAspect.width-2f*MainAnimations[0].Size.x,fullScreenAspect.height * 0.834f);
		MainAnimations[1].Start = new Vector2(MainAnimations[0].Start.x + MainAnimations[0].Size.x,-fullScreenAspect.height);
		MainAnimations[1].Target = new Vector2(MainAnimations[0].Start.x + MainAnimations[0].Size.x,fullScreenAspect.height * 0.167f);
		MainAnimations[1].startTimeDelay = 0f;
		MainAnimations[1].startMoveTimer = 0.5f;		
		MainAnimations[2].SourceRect = MobileHelper.ToUVRect(new Rect(530,64f, 110,800f),1024f);
		// Because the middle width is W - 2*s0, this width works out to s0 + 2. Starting 1 px
		// left, the strip overlaps the middle strip by one pixel and ends one pixel past the right
		// edge.
		MainAnimations[2].Size = new Vector2(fullScreenAspect.width-MainAnimations[0].Size.x-MainAnimations[1].Size.x+2f,fullScreenAspect.height * 0.834f);
		MainAnimations[2].Start = new Vector2(MainAnimations[1].Start.x+MainAnimations[1].Size.x-1f,Screen.height);
		MainAnimations[2].Target = new Vector2(MainAnimations[1].Start.x+MainAnimations[1].Size.x-1f,fullScreenAspect.height * 0.167f);
		MainAnimations[2].startTimeDelay = 0f;
		MainAnimations[2].startMoveTimer = 0.5f;		
		MainAnimations[3].SourceRect = MobileHelper.ToUVRect(new Rect(0f,864, 640f,160f),1024f);
		MainAnimations[3].Size = new Vector2(LogoRect.width,LogoRect.height);
		MainAnimations[3].Start = new Vector2(LogoRect.x,-LogoRect.height);
		MainAnimations[3].Target = new Vector2(LogoRect.x,LogoRect.y);
		// The logo waits 0.5 s, while the strips land at 0.5 s, and then moves for 0.25 s,
		// finishing at 0.75 s.
		MainAnimations[3].startTimeDelay = 0.5f;
		MainAnimations[3].startMoveTimer = 0.25f;		
		MainAnimations[4].SourceRect = MobileHelper.ToUVRect(new Rect(824f,258, 184f,78f),1024f);
		MainAnimations[4].Size = new Vector2(startGameButton.width,startGameButton.height);
		// 0 - Screen.width starts the button fully off the left side. The how-to-play button comes
		// in from the right instead.
		MainAnimations[4].Start = new Vector2(0-Screen.width,startGameButton.y);
		MainAnimations[4].Target = new Vector2(startGameButton.x,startGameButton.y);
		MainAnimations[4].startTimeDelay = 0.550f;
		MainAnimations[4].startMoveTimer = 0.25f;		
		MainAnimations[5].SourceRect = MobileHelper.ToUVRect(new Rect(733f,157f, 275f,78f),1024f);
		MainAnimations[5].Size = new Vector2(howToPlayButton.width,howToPlayButton.height);
		MainAnimations[5].Start = new Vector2(Screen.width,howToPlayButton.y);
		MainAnimations[5].Target = new Vector2(howToPlayButton.x,howToPlayButton.y);
		MainAnimations[5].startTimeDelay = 0.6f;
		MainAnimations[5].startMoveTimer = 0.25f;		
		MainAnimations[6].SourceRect = MobileHelper.ToUVRect(new Rect(900,0f, 100f,78f),1024f);
		MainAnimations[6].Size = new Vector2(openFeintButton.width,openFeintButton.height);
		MainAnimations[6].Start = new Vector2(openFeintButton.x,Screen.height);
		MainAnimations[6].Target = new Vector2(openFeintButton.x,openFeintButton.y);
		MainAnimations[6].startTimeDelay = 0.7f;
		MainAnimations[6].startMoveTimer = 0.1f;		
		MainAnimations[7].SourceRect = MobileHelper.ToUVRect(new Rect(126f,0, 190f,78f),1024f);	
		MainAnimations[7].Size = new Vector2(sneakpeak.width,sneakpeak.height);
		MainAnimations[7].Start = new Vector2(sneakpeak.x,Screen.height);
		MainAnimations[7].Target = new Vector2(sneakpeak.x,sneakpeak.y);
		MainAnimations[7].startTimeDelay = 0.75f;
		MainAnimations[7].startMoveTimer = 0.1f;		
		MainAnimations[8].SourceRect = MobileHelper.ToUVRect(new Rect(336f,0, 190f,78f),1024f);	
		MainAnimations[8].Size = new Vector2(ae.width,ae.height);
		MainAnimations[8].Start = new Vector2(ae.x,Screen.height);
		MainAnimations[8].Target = new Vector2(ae.x,ae.y);
		MainAnimations[8].startTimeDelay = 0.8f;
		MainAnimations[8].startMoveTimer = 0.1f;		
		MainAnimations[9].SourceRect = MobileHelper.ToUVRect(new Rect(538f,0, 90f,78f),1024f);
		MainAnimations[9].Size = new Vector2(facebook.width,facebook.height);
		MainAnimations[9].Start = new Vector2(facebook.x,Screen.height);
		MainAnimations[9].Target = new Vector2(facebook.x,facebook.y);
		MainAnimations[9].startTimeDelay = 0.85f;
		MainAnimations[9].startMoveTimer = 0.1f;
		
		// Copies the start timers and positions into the running fields. Without this, both
		// countdowns stay at zero, UpdateAnimRects reports no motion, and every piece is drawn at
		// the default Current of (0,0).
		MainMenu.ResetAnimRects(ref MainAnimations);

		
		HTPAnimations = new AnimatedRect[2];		
		HTPAnimations[0].SourceRect = MobileHelper.ToUVRect(new Rect(0f,64f, 640f,960f),1024f);
		HTPAnimations[0].Size = new Vector2(fullScreenAspect.width,fullScreenAspect.height);
		// Slides in from the left by a full screen width and stops at xoffset.
		HTPAnimations[0].Start = new Vector2(0-Screen.width,0f);
		HTPAnimations[0].Target = new Vector2(xoffset,0f);
		HTPAnimations[0].startTimeDelay = 0f;
		HTPAnimations[0].startMoveTimer = 0.25f;
		HTPAnimations[1].SourceRect = MobileHelper.ToUVRect(new Rect(736f,73, 275f,92f),1024f);
		HTPAnimations[1].Size = new Vector2(howToBackButton.width,howToBackButton.height);
		HTPAnimations[1].Start = new Vector2(Screen.width,howToBackButton.y);
		HTPAnimations[1].Target = new Vector2(howToBackButton.x,howToBackButton.y);
		HTPAnimations[1].startTimeDelay = 0f;
		HTPAnimations[1].startMoveTimer = 0.25f;
		
		MainMenu.ResetAnimRects(ref HTPAnimations);
		
		
		// Slot 0 is the background, 1 the go button and 2 the loading label. Slots 1 and 2 share
		// the same path and timing, and DrawMenus shows only one of them depending on the
		// sub-state.
		GoAnimations = new AnimatedRect[3];
		GoAnimations[0].SourceRect = MobileHelper.ToUVRect(new Rect(0f,64f, 640f,960f),1024f);
		GoAnimations[0].Size = new Vector2(fullScreenAspect.width,fullScreenAspect.height);
		GoAnimations[0].Start = new Vector2(fullScreenAspect.x,(-fullScreenAspect.height));
		GoAnimations[0].Target = new Vector2(fullScreenAspect.x,fullScreenAspect.y);
		GoAnimations[0].startTimeDelay = 0f;
		GoAnimations[0].startMoveTimer = 0.35f;
		GoAnimations[1].SourceRect = MobileHelper.ToUVRect(new Rect(855f,118, 140f,80f),1024f);
		GoAnimations[1].Size = new Vector2(goButton.width,goButton.height);
		GoAnimations[1].Start = new Vector2(goButton.x,Screen.height);
		GoAnimations[1].Target = new Vector2(goButton.x,goButton.y);
		GoAnimations[1].startTimeDelay = 0.35f;
		GoAnimations[1].startMoveTimer = 0.15f;
		
		GoAnimations[2].SourceRect = MobileHelper.ToUVRect(new Rect(847f,225, 149f,33f),1024f);
		GoAnimations[2].Size = new Vector2(loadingRect.width,loadingRect.height);
		GoAnimations[2].Start = new Vector2(loadingRect.x,Screen.height);
		GoAnimations[2].Target = new Vector2(loadingRect.x,loadingRect.y);
		GoAnimations[2].startTimeDelay = 0.35f;
		GoAnimations[2].startMoveTimer = 0.15f;

		MainMenu.ResetAnimRects(ref GoAnimations);
		
		// Grows the touch area by 10 px on each side. The sneakpeak and ae rectangles below grow
		// by 5 px left and right and 10 px top and bottom.
		openFeintButton.x = openFeintButton.x-10f;
		openFeintButton.y = openFeintButton.y-10f;
		openFeintButton.width = openFeintButton.width+20f;
		openFeintButton.height = openFeintButton.height+20f;
		
		sneakpeak.x = sneakpeak.x-5f;
		sneakpeak.y = sneakpeak.y-10f;
		sneakpeak.width = sneakpeak.width+10f;
		sneakpeak.height = sneakpeak.height+20f;
		
		ae.x = ae.x-5f;
		ae.y = ae.y-10f;
		ae.width = ae.width+10f;
		ae.height = ae.height+20f;
		
		facebook.x = facebook.x-10f;
		facebook.y = facebook.y-10f;
		facebook.width = facebook.width+20f;
		facebook.height = facebook.height+20f;
		
	}
	void Awake()
	{
		// Uses the AudioSource on this GameObject through the audio property and loops the menu
		// track only when MobileHelper reports music on.
		if(MobileHelper.MusicEnabled()){
		audio.loop = true;
		audio.clip = loop_menu;
		audio.Play();
		}
	}
	/// <summary>
	/// Restores each piece's delay, move timer and position to its configured start, so the screen
	/// plays its slide-in again from the beginning.
	/// </summary>
	public static void ResetAnimRects(ref AnimatedRect[] rects)
	{
		for(int i = 0;i<rects.Length;++i)
		{
			rects[i].moveTimer = rects[i].startMoveTimer;
			rects[i].timeDelay = rects[i].startTimeDelay;
			rects[i].Current.x = rects[i].Start.x;
			rects[i].Current.y = rects[i].Start.y;
		}
	}

	/// <summary>
	/// Each piece first waits out timeDelay, held at Start, and then moves toward Target while
	/// moveTimer counts down. The method returns true while any piece is still waiting or moving,
	/// and false once all have landed. A piece whose startMoveTimer is 0 never moves and stays at
	/// Start.
	/// </summary>
	public static bool UpdateAnimRects(ref AnimatedRect[] rects)
	{
		bool result = false;
		float percent =0;
		for(int i = 0;i<rects.Length;++i)
		{
			if(rects[i].timeDelay > 0)
			{
				// The frame on which the delay crosses zero still holds the piece at Start. Any
				// leftover time is not carried into the move.
				rects[i].timeDelay -= Time.deltaTime;
				rects[i].Current.x = rects[i].Start.x;
				rects[i].Current.y = rects[i].Start.y;
				result = true;
				
			}
			else if(rects[i].moveTimer > 0)
			{
				rects[i].moveTimer -= Time.deltaTime;
				// Clamping makes percent exactly 1 on the final step, so the piece lands on Target
				// rather than overshooting.
				if(rects[i].moveTimer < 0)
					rects[i].moveTimer = 0f;
				
				// Example: with startMoveTimer 0.25 and 0.15 left, percent is 1 - 0.6 = 0.4, so
				// the piece sits 40% of the way from Start to Target.
				percent = 1- (rects[i].moveTimer/rects[i].startMoveTimer);				
				rects[i].Current.x = Mathf.Lerp(rects[i].Start.x,rects[i].Target.x,percent);
				rects[i].Current.y = Mathf.Lerp(rects[i].Start.y,rects[i].Target.y,percent);
				result = true;
			}
		}
		
		return result;
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool update = false;
		switch(mState)
		{
		case MenuState.Main:
			update = MainMenu.UpdateAnimRects(ref MainAnimations);
			break;
		case MenuState.HowToPlay:
			update = MainMenu.UpdateAnimRects(ref HTPAnimations);
			break;
		case MenuState.GetReady:
			update = MainMenu.UpdateAnimRects(ref GoAnimations);
			break;
		}
		
		// Returning here ignores touches and also pauses the sub-state countdowns below until the
		// current screen has finished animating.
		if(update)
			return;
		Vector2 point =MobileHelper.GetFirstTouchPositionBegan();
		switch(mState)
		{
		case MenuState.Main:
			// Buttons are tested in this order, and the first rectangle containing the point wins.
			if(mSubState == MenuSubState.None)
			{
				if(startGameButton.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.StartChosen;
					menuSubTimer = timedelay;
				}
				else if(howToPlayButton.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.HTPChosen;
					menuSubTimer = timedelay;
				}
				else if(openFeintButton.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.OFChosen;
					menuSubTimer = timedelay;
				}
				else if(sneakpeak.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.VideoChosen;
					// The URL buttons use a shorter 0.1 s countdown and open the URL straight
					// away. When the countdown ends they return to Main without replaying its
					// animation.
					menuSubTimer = 0.1f;
					Application.OpenURL("http://www.tvnetwork.example/show/");
				}
				else if(ae.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.VideoChosen;
					menuSubTimer = 0.1f;
					Application.OpenURL("http://www.tvnetwork.example/show/");
				}
				else if(facebook.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					mSubState = MenuSubState.VideoChosen;
					menuSubTimer = 0.1f;
					Application.OpenURL("http://www.facebook.com/ExampleNetwork");
				}
			}
			else if(mSubState == MenuSubState.StartChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					// Recording the old screen in pState keeps it drawn under the new one while
					// the new one slides in. GoAnimations is not reset here, so it plays from the
					// state set in Start.
					pState = mState;
					mState = MenuState.GetReady;
					mSubState = MenuSubState.None;
				}					
			}
			else if(mSubState == MenuSubState.HTPChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					pState = mState;
					mState = MenuState.HowToPlay;
					mSubState = MenuSubState.None;
					// Resetting makes the how-to-play page slide in each time it is chosen.
					MainMenu.ResetAnimRects(ref HTPAnimations);
				}					
			}
			else if(mSubState == MenuSubState.VideoChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					pState = mState;
					mState = MenuState.Main;
					mSubState = MenuSubState.None;
				}					
			}
			else if(mSubState == MenuSubState.OFChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					pState = mState;
					mState = MenuState.Main;
					mSubState = MenuSubState.None;
					// Runs after the menu is back in Main with no pending choice.
					launchOpenFeint();
				}					
			}
			break;
		case MenuState.HowToPlay:
			if(mSubState == MenuSubState.None)
			{
				if(howToBackButton.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_back);
					}
					mSubState = MenuSubState.BackChosen;
					menuSubTimer = timedelay;
				}
			}
			else if(mSubState == MenuSubState.BackChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					pState = mState;
					mState = MenuState.Main;
					mSubState = MenuSubState.None;
					// Replays the main menu assembly when returning from how-to-play.
					MainMenu.ResetAnimRects(ref MainAnimations);
				}					
			}
			break;
		case MenuState.GetReady:
			if(mSubState == MenuSubState.None)
			{
				if(goButton.Contains(point))
				{
					if(MobileHelper.FXEnabled()){
					audio.PlayOneShot(button_select);
					}
					// In GetReady, StartChosen also makes DrawMenus hide the go button and show
					// the loading label.
					mSubState = MenuSubState.StartChosen;
					menuSubTimer = timedelay;
				}				
			}
			else if(mSubState == MenuSubState.StartChosen)
			{
				menuSubTimer-=Time.deltaTime;
				if(menuSubTimer <=0)
				{
					menuSubTimer = 0;
					// menuSubTimer is left at zero and the sub-state stays StartChosen, so this
					// branch is reached again on each Update that follows.
					Application.LoadLevel("Maze");
				}					
			}
			break;	
		}	

	}
		
	/// <summary>
	/// Draws only during Repaint, since OnGUI also runs for layout and input events. The zero
	/// border arguments draw each slice without nine-slice borders. Every piece of a screen comes
	/// from that screen's one atlas texture.
	/// </summary>
	public void DrawMenus(MenuState state)
	{
		switch(state)
		{
		case MenuState.Main:
			if(Event.current.type.Equals(EventType.Repaint))
			{
			for(int i = 0;i<MainAnimations.Length;++i)
				Graphics.DrawTexture(new Rect(MainAnimations[i].Current.x,MainAnimations[i].Current.y,MainAnimations[i].Size.x,MainAnimations[i].Size.y),mainMenuBG,MainAnimations[i].SourceRect,0,0,0,0);
			}
			break;
		case MenuState.HowToPlay:
			if(Event.current.type.Equals(EventType.Repaint))
			{
				Graphics.DrawTexture(new Rect(HTPAnimations[0].Current.x,HTPAnimations[0].Current.y,HTPAnimations[0].Size.x,HTPAnimations[0].Size.y),howToPlay,HTPAnimations[0].SourceRect,0,0,0,0);
				Graphics.DrawTexture(new Rect(HTPAnimations[1].Current.x,HTPAnimations[1].Current.y,HTPAnimations[1].Size.x,HTPAnimations[1].Size.y),howToPlay,HTPAnimations[1].SourceRect,0,0,0,0);
			}
			break;
		case MenuState.GetReady:
			if(Event.current.type.Equals(EventType.Repaint))
			{
				for(int i=0;i<GoAnimations.Length;++i)
				{
					// Before the go button is touched, the loading label is hidden. Once it is
					// touched, the go button is hidden and the label shows in the same place.
					if(mSubState==MenuSubState.None && i==2)
						continue;
					if(mSubState==MenuSubState.StartChosen && i == 1)
						continue;
					Graphics.DrawTexture(new Rect(GoAnimations[i].Current.x,GoAnimations[i].Current.y,GoAnimations[i].Size.x,GoAnimations[i].Size.y),getReady,GoAnimations[i].SourceRect,0,0,0,0);
				}
				
			}
			break;
		}
	}
	
	/// <summary>
	/// When the two states are the same, for example after a URL button returns to Main, that
	/// screen is drawn twice.
	/// </summary>
	public void OnGUI()
	{
		DrawMenus (pState);
		DrawMenus (mState);
	}

}

/// <summary>
/// A value type, so the methods above write through rects[i] directly into the array elements.
/// </summary>
public struct AnimatedRect
{
	public Rect SourceRect;
	public Rect SourceRectWP7;
	public Vector2 Size;
	public Vector2 Start;
	public Vector2 Target;
	public Vector2 Current;
	/// <summary>
	/// startTimeDelay and startMoveTimer are the configured seconds. timeDelay and moveTimer are
	/// the running countdowns that ResetAnimRects refills from them.
	/// </summary>
	public float startTimeDelay;
	public float startMoveTimer;
	public float timeDelay;
	public float moveTimer;
}
