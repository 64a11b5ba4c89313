/*
 * Shows the end-of-game recap screen. When another component calls StartGameOver, the score may be
 * sent to a leaderboard through a native bridge, and the state moves from None to the slide-in
 * state. Update advances the slide animations that match the current state, and reads taps on two
 * invisible hitboxes once the animations stop. A replay tap starts the slide-out set, and the end
 * of that set reloads the "Maze" scene; a main menu tap loads "MainMenu" at once. DrawMenu renders
 * the panels, buttons and score text at their current animated positions. Layout is computed once
 * in Awake, and every method branches on the gameOver flag and rState.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Game over recap screen
/// </summary>
public class GameOverScreen : MonoBehaviour
{
    // --------------------------------------------------------------------

    public enum RecapState
    {
        /// <summary>
        /// Held from Awake until StartGameOver runs; DrawMenu draws nothing here because gameOver
        /// is still false.
        /// </summary>
        None,
        /// <summary>
        /// Set by StartGameOver: GoAnimations slide the recap in, and button taps are read only
        /// after they stop moving.
        /// </summary>
        RecapIn,
        /// <summary>
        /// Set by a replay tap: ByeAnimations slide every piece back out, and Update loads the
        /// "Maze" scene when they finish.
        /// </summary>
        RecapOut
    }
    
    // --------------------------------------------------------------------

    [DllImport ("libjavabridge")]
    private static extern void submitScore(int score, string scoreText, string leaderboard);

    /// <summary>
    /// Bound to the native libjavabridge library in the same way as submitScore; it takes a single
    /// message string.
    /// </summary>
    [DllImport ("libjavabridge")]
    private static extern void submitToFacebook(string message);

    
    // --------------------------------------------------------------------

    #region Public Member Variables

    // --------------------------------------------------------------------
    // These must be assigned using the Unity editor
    // --------------------------------------------------------------------

    public Texture2D gameOverImage;
    public Texture2D debugImage;
    /// <summary>
    /// Stretched over the whole screen behind the slide-out pieces.
    /// </summary>
    public Texture2D black;
    /// <summary>
    /// Target play area in screen pixels, shifted right by targetXOffset. The panel animations take
    /// their size and position from it.
    /// </summary>
    Rect fullScreenAspect;

    /// <summary>
    /// Each clip plays only when MobileHelper.FXEnabled returns true.
    /// </summary>
    public AudioClip sound_resume;
    public AudioClip sound_quit;
    public AudioClip sound_game_over;
    
    /// <summary>
    /// DrawMenu picks one of these styles from the screen height.
    /// </summary>
    public GUIStyle recapStyle;
    public GUIStyle recapStyleMed;
    public GUIStyle recapStyleBig;

    #endregion

    // --------------------------------------------------------------------
    
    #region Private Member Variables
    // --------------------------------------------------------------------

    // ------------------------------------------------
    // Menu globals
    // ------------------------------------------------
    
    private AnimatedRect[] GoAnimations = null;
    /// <summary>
    /// Has the same five slots as GoAnimations with Start and Target swapped. Slot 4 only positions
    /// the text label.
    /// </summary>
    private AnimatedRect[] ByeAnimations = null;

    /// <summary>
    /// Hitboxes in screen pixels, set in Awake. The button images in GoAnimations slots 2 and 3
    /// come to rest exactly on them, so taps land where the buttons are drawn.
    /// </summary>
    Rect replayHitbox = new Rect(), mainMenuHitbox = new Rect();
    Rect recapTextRect = new Rect();

    /// <summary>
    /// Both managers are found by scene object name in Awake. StartGameOver and DrawMenu call them
    /// without null checks, so the scene must contain objects named MazeManager and PlayerManager
    /// that carry these components.
    /// </summary>
    private MazeManager mazeManager;
    private PlayerManager playerManager;

    // This flag gets set when the game ends, 
    //   so that we do Recap.
    private bool gameOver;
    
    RecapState rState = RecapState.None;
    
    #endregion
    
    // --------------------------------------------------------------------

    public void Awake()
    {
        int targetWidth = 0, targetHeight = 0, targetXOffset = 0;
        // MobileHelper fills all three values through ref parameters; the zeros are only starting
        // values.
        MobileHelper.GetTargetScreenValues(ref targetWidth, ref targetHeight, ref targetXOffset);

        GameObject go = GameObject.Find("MazeManager");
        
        if (go != null)
        {
            mazeManager = go.GetComponent<MazeManager>();
        }

        go = GameObject.Find("PlayerManager");
        if (go != null)
        {
            playerManager = go.GetComponent<PlayerManager>();
        }

        // StartGameOver acts only while gameOver is false, so it starts false here.
        gameOver = false;
        rState = RecapState.None;

        fullScreenAspect = new Rect(targetXOffset, 0, targetWidth, targetHeight);

        // Invisible hitbox for replay button
        replayHitbox.x = targetXOffset + (targetWidth / 2);
        // Integer math divides before it multiplies, so each step rounds down. With a target
        // height of 800: 800 / 24 = 33, and 33 * 15 = 495; the box height is 800 / 8 = 100. Replay
        // spans from 15 to 18 twenty-fourths down the screen and main menu from 19 to 22, so the
        // two boxes never overlap.
        replayHitbox.y = targetHeight / 24 * 15;
        // Two fifths of the width, starting at the horizontal middle. For example, 480 / 5 = 96,
        // and 96 * 2 = 192.
        replayHitbox.width = targetWidth / 5 * 2;
        replayHitbox.height = targetHeight / 8;

        // Invisible hitbox for main menu button
        mainMenuHitbox.x = targetXOffset + (targetWidth / 2);
        mainMenuHitbox.y = targetHeight / 24 * 19;
        mainMenuHitbox.width = targetWidth / 5 * 2;
        mainMenuHitbox.height = targetHeight / 8;
        
        // The text area sits in the right half like the buttons, starts two twenty-fourths down
        // and is the full target height tall.
        recapTextRect.x = targetXOffset + (targetWidth / 2);
        recapTextRect.y = targetHeight / 24 * 2;
        recapTextRect.width = targetWidth / 5 * 2;
        recapTextRect.height = targetHeight;


        // -----------------------------------------------------------
        // These are the slide animations for the Game Over Screen
        // -----------------------------------------------------------
        GoAnimations = new AnimatedRect[5];
        
        // Slot 0 is the left panel, 40% of the width, dropping from one screen height above onto
        // the top edge. Its source rect is given in pixels and passed to MobileHelper.ToUVRect
        // together with 1024.
        GoAnimations[0].SourceRect = MobileHelper.ToUVRect(new Rect(0, 64, 256, 960), 1024.0f);
        GoAnimations[0].Size = new Vector2(fullScreenAspect.width * 0.4f, fullScreenAspect.height);
        GoAnimations[0].Start = new Vector2(fullScreenAspect.x, 0 - fullScreenAspect.height);
        GoAnimations[0].Target = new Vector2(fullScreenAspect.x, fullScreenAspect.y);
        GoAnimations[0].startTimeDelay = 0f;
        GoAnimations[0].startMoveTimer = 0.25f;

        GoAnimations[1].SourceRect = MobileHelper.ToUVRect(new Rect(256, 64, 384, 960), 1024.0f);
        // Slot 1 fills the remaining 60% and slides in from the right edge of the screen. Its
        // target x is the left panel's x plus the left panel's width. For example, an offset of 0
        // and a width of 800 give a 320-wide left panel, and this panel lands at x = 320.
        GoAnimations[1].Size = new Vector2(fullScreenAspect.width - GoAnimations[0].Size.x, fullScreenAspect.height);
        GoAnimations[1].Start = new Vector2(Screen.width, fullScreenAspect.y);
        GoAnimations[1].Target = new Vector2(GoAnimations[0].Start.x + GoAnimations[0].Size.x, fullScreenAspect.y);
        GoAnimations[1].startTimeDelay = 0f;
        GoAnimations[1].startMoveTimer = 0.25f;

        // Slots 2 and 3 are the replay and main menu buttons. They rise from the bottom edge onto
        // their hitboxes with a startTimeDelay of 0.25, where the panels have 0.
        GoAnimations[2].SourceRect = MobileHelper.ToUVRect(new Rect(719, 368, 261, 90), 1024.0f);
        GoAnimations[2].Size = new Vector2(replayHitbox.width, replayHitbox.height);
        GoAnimations[2].Start = new Vector2(replayHitbox.x, Screen.height);
        GoAnimations[2].Target = new Vector2(replayHitbox.x, replayHitbox.y);
        GoAnimations[2].startTimeDelay = 0.25f;
        GoAnimations[2].startMoveTimer = 0.25f;

        GoAnimations[3].SourceRect = MobileHelper.ToUVRect(new Rect(716, 81, 272, 92), 1024.0f);
        GoAnimations[3].Size = new Vector2(mainMenuHitbox.width, mainMenuHitbox.height);
        GoAnimations[3].Start = new Vector2(mainMenuHitbox.x, Screen.height);
        GoAnimations[3].Target = new Vector2(mainMenuHitbox.x, mainMenuHitbox.y);
        GoAnimations[3].startTimeDelay = 0.25f;
        GoAnimations[3].startMoveTimer = 0.25f;
        
        // Slot 4 has an empty source rect and is never drawn as a texture. DrawMenu uses only its
        // Current position and Size for the score label, which falls from one screen height above.
        GoAnimations[4].SourceRect = new Rect(0, 0, 0, 0);
        GoAnimations[4].Size = new Vector2(recapTextRect.width, recapTextRect.height);
        GoAnimations[4].Start = new Vector2(recapTextRect.x, 0 - Screen.height);
        GoAnimations[4].Target = new Vector2(recapTextRect.x, recapTextRect.y);
        GoAnimations[4].startTimeDelay = 0.25f;
        GoAnimations[4].startMoveTimer = 0.25f;

        MainMenu.ResetAnimRects(ref GoAnimations);

        // -----------------------------------------------------------
        // Here we repeat with the reverse slide animation
        // -----------------------------------------------------------
        ByeAnimations = new AnimatedRect[5];

        // Swapping Start and Target sends each piece back the way it came. The zero delay moves
        // all five pieces together instead of staggering the buttons and text.
        for (int i = 0; i < ByeAnimations.Length; i++)
        {
            ByeAnimations[i].SourceRect = GoAnimations[i].SourceRect;
            ByeAnimations[i].Size = GoAnimations[i].Size;
            ByeAnimations[i].Start = GoAnimations[i].Target;
            ByeAnimations[i].Target = GoAnimations[i].Start;
            ByeAnimations[i].startTimeDelay = 0f;
            ByeAnimations[i].startMoveTimer = 0.25f;
        }

        MainMenu.ResetAnimRects(ref ByeAnimations);
    }

    
    // --------------------------------------------------------------------

    public void Update()
    {
        // Stays false when no recap is running, so taps are still read below; they only act once
        // gameOver is set.
        bool AnimationsOn = false;

        if (gameOver)
        {
            // Check all the animations
            if (rState == RecapState.RecapIn)
            {
                AnimationsOn = MainMenu.UpdateAnimRects(ref GoAnimations);
            }
            else if (rState == RecapState.RecapOut)
            {
                // A false result means no piece is still moving, so the slide-out is complete.
                AnimationsOn = MainMenu.UpdateAnimRects(ref ByeAnimations);

                // *****
                // THIS IS THE KEY TO RESTARTING THE GAME
                // *****
                if (!AnimationsOn)
                {
                    // Replay restarts the maze here, and only after the slide-out has finished.
                    Application.LoadLevel("Maze");
                }
            }
        }
        
        // While any piece is sliding, taps are ignored, so a tap during the slide-in or slide-out
        // cannot start a second action.
        if (AnimationsOn)
        {
            // If animations are on, then don't check 
            //   for button taps.
            return;
        }
        
        // A replay tap only sets RecapOut, so the scene change waits for a later Update. A main
        // menu tap loads its scene immediately, with no exit animation.
        Vector2 ptouch = MobileHelper.GetFirstTouchPositionBegan();
        // Check for replay tap
        if (gameOver && replayHitbox.Contains(ptouch))
        {
            // Once user taps replay, we perform a "BYE bye" animation -
            rState = RecapState.RecapOut;
            
            if(MobileHelper.FXEnabled())
            {
                // Uses the audio property, so this GameObject needs an AudioSource.
                audio.PlayOneShot(sound_resume);
            }
        }

        // Check for main menu tap
        if (gameOver && mainMenuHitbox.Contains(ptouch))
        {
            if(MobileHelper.FXEnabled())
            {
                audio.PlayOneShot(sound_quit);
            }
                
            Application.LoadLevel("MainMenu");
        }
    }

    // --------------------------------------------------------------------

    public void DrawMenu()
    {
        // Must be called during an OnGUI pass, because it uses GUI.Label.
        if (gameOver)
        {
            if (rState == RecapState.RecapIn)
            {
                // Draw all the rects for the GAME OVER screen
                
                for (int i = 0; i < 4; i++)
                {
                    // Only slots 0 to 3 are images, cut from gameOverImage by their SourceRect.
                    // Each is drawn at its animated Current position with its fixed Size, and the
                    // four zero borders stretch the whole source region.
                    Graphics.DrawTexture(new Rect(GoAnimations[i].Current.x, GoAnimations[i].Current.y,
                                                  GoAnimations[i].Size.x,
                                                  GoAnimations[i].Size.y),
                                         gameOverImage,
                                         GoAnimations[i].SourceRect,
                                         0, 0, 0, 0
                                         );
                }

                // Spaces moved divided by total time used, rounded to three decimals. For example,
                // 2.34567 * 1000 = 2345.67, which rounds to 2346, and 2346 / 1000 = 2.346.
                float averageMovesPerSecond = playerManager.GetSpacesMoved() / mazeManager.GetTotalTimeUsed();
                averageMovesPerSecond = Mathf.Round(averageMovesPerSecond * 1000f) / 1000f;

                // The text is the same in all three branches; only the style changes. A height up
                // to 480 uses recapStyle, up to 800 uses recapStyleMed, and above that uses
                // recapStyleBig.
                if (Screen.height <= 480)
                {
                    // The label follows slot 4's animated position, so the text slides along with
                    // the images.
                    GUI.Label(new Rect(GoAnimations[4].Current.x,
                                      GoAnimations[4].Current.y,
                                      GoAnimations[4].Size.x,
                                      GoAnimations[4].Size.y),
                              "SCORE:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n\n" +
                              "PRISONERS CAUGHT:\n" +
                              mazeManager.GetTotalPrisoners() + "\n\n" +
                              "AVG. SPEED:\n" +
                              averageMovesPerSecond, recapStyle);
                }
                else if (Screen.height <= 800)
                {
                    GUI.Label(new Rect(GoAnimations[4].Current.x,
                                      GoAnimations[4].Current.y,
                                      GoAnimations[4].Size.x,
                                      GoAnimations[4].Size.y),
                              "SCORE:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n\n" +
                              "PRISONERS CAUGHT:\n" +
                              mazeManager.GetTotalPrisoners() + "\n\n" +
                              "AVG. SPEED:\n" +
                              averageMovesPerSecond, recapStyleMed);
                }
                else
                {
                    GUI.Label(new Rect(GoAnimations[4].Current.x,
                                      GoAnimations[4].Current.y,
                                      GoAnimations[4].Size.x,
                                      GoAnimations[4].Size.y),
                              "SCORE:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n\n" +
                              "PRISONERS CAUGHT:\n" +
                              mazeManager.GetTotalPrisoners() + "\n\n" +
                              "AVG. SPEED:\n" +
                              averageMovesPerSecond, recapStyleBig);
                }

            }
            else if (rState == RecapState.RecapOut)
            {
                // Draw the BYE BYE screen before restarting the maze

                Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);

                // Drawn after the full-screen black texture above, so the pieces slide out over
                // black instead of over the maze.
                for (int i = 0; i < 4; i++)
                {
                    Graphics.DrawTexture(new Rect(ByeAnimations[i].Current.x, ByeAnimations[i].Current.y,
                                                  ByeAnimations[i].Size.x,
                                                  ByeAnimations[i].Size.y),
                                         gameOverImage,
                                         ByeAnimations[i].SourceRect,
                                         0, 0, 0, 0
                                         );
                }

                // Recomputed every call, in the same way as in the slide-in branch.
                float averageMovesPerSecond = playerManager.GetSpacesMoved() / mazeManager.GetTotalTimeUsed();
                averageMovesPerSecond = Mathf.Round(averageMovesPerSecond * 1000f) / 1000f;

                // Tell player the score, etc.

                if (Screen.height <= 480)
                {
                    // Headings here are in mixed case, and a line holding a single space separates
                    // the sections, unlike the slide-in text.
                    GUI.Label(new Rect(ByeAnimations[4].Current.x,
                                      ByeAnimations[4].Current.y,
                                      ByeAnimations[4].Size.x,
                                      ByeAnimations[4].Size.y),
                              "Score:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n" +
                              " \n" +
                              "Prisoners Caught:\n" +
                              mazeManager.GetTotalPrisoners() + "\n" +
                              " \n" +
                              "Avg. Speed:\n" +
                              averageMovesPerSecond, recapStyle);
                }
                else if (Screen.height <= 800)
                {
                    GUI.Label(new Rect(ByeAnimations[4].Current.x,
                                      ByeAnimations[4].Current.y,
                                      ByeAnimations[4].Size.x,
                                      ByeAnimations[4].Size.y),
                              "Score:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n" +
                              " \n" +
                              "Prisoners Caught:\n" +
                              mazeManager.GetTotalPrisoners() + "\n" +
                              " \n" +
                              "Avg. Speed:\n" +
                              averageMovesPerSecond, recapStyleMed);
                }
                else
                {
                    GUI.Label(new Rect(ByeAnimations[4].Current.x,
                                      ByeAnimations[4].Current.y,
                                      ByeAnimations[4].Size.x,
                                      ByeAnimations[4].Size.y),
                              "Score:\n" +
                              MobileHelper.ThousandsFormat(mazeManager.GetScore()) + "\n" +
                              " \n" +
                              "Prisoners Caught:\n" +
                              mazeManager.GetTotalPrisoners() + "\n" +
                              " \n" +
                              "Avg. Speed:\n" +
                              averageMovesPerSecond, recapStyleBig);
                }
            }
        }
    }

    // --------------------------------------------------------------------

    public void StartGameOver()
    {
        // Guarded by gameOver, so calls after the first do nothing. Submission and the sound
        // happen at most once per instance.
        if (!gameOver)
        {
            // The score goes to the leaderboard only when at least one prisoner was caught.
            int prisoners = mazeManager.GetTotalPrisoners ();

            // Submit Score to Leaderboard

            if(prisoners > 0)
            {
                // Passes the raw score, the same score formatted by ThousandsFormat, and a
                // leaderboard identifier string to the native library.
                submitScore(mazeManager.GetScore(), MobileHelper.ThousandsFormat(mazeManager.GetScore()), "YOUR_LEADERBOARD_ID");
            }

            // Turn flag on
            gameOver = true;

            // Advance to Game Over Recap State
            rState = RecapState.RecapIn;

            if(MobileHelper.FXEnabled())
            {
                audio.PlayOneShot(sound_game_over);
            }
        }
    }    
    // --------------------------------------------------------------------
}
