/*
 * Shows tutorial popups, each a sprite cut from one sheet, at fixed screen positions. Positions
 * and sizes are set for a 640 by 960 layout and scaled to the target screen in Start; showTut
 * shows an index at most once, tutDown hides it, and OnGUI draws the visible ones on repaint while
 * the maze is playing or waiting.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public Texture2D pic;
    public Vector2 sprites;
    public Vector2 sizeOptional;

    private Vector2 uv_size;
    private Vector2[] drawPositions;

    private bool[] showing;
    /// <summary>
    /// Indexes past the arrays' length throw in showTut and tutDown.
    /// </summary>
    private bool[] shown;

    private MazeManager mazeManager;
    private Vector2 currentSprite;

    public bool isShowing = true;

    private int targetScreenWidth;
    private int targetScreenHeight;
    private int targetLeftX;

    public void Start()
    {

        drawPositions = new Vector2[] { new Vector2(160, 600), new Vector2(100,75), new Vector2(100,100), new Vector2(50,525), new Vector2(100,610), new Vector2(100,50), new Vector2(100,50) };

        showing = new bool[] {false,false,false,false,false,false,false}; // need to be the number of sprites on the sheet
        shown = new bool[] { false, false, false, false, false, false, false }; // need to be the number of sprites on the sheet

        GameObject gmr = GameObject.Find("MazeManager");
        if (gmr != null) { mazeManager = gmr.GetComponent<MazeManager>(); }

        // A zero width means no size was given, so one sheet cell is used: a 512-pixel sheet with
        // 4 columns gives 128.
        if (sizeOptional.x == 0)
        {
            sizeOptional.x = pic.width / sprites.x;
            sizeOptional.y = pic.height / sprites.y;
        }

        uv_size.x = sizeOptional.x / pic.width;
        uv_size.y = sizeOptional.y / pic.height;

        MobileHelper.GetTargetScreenValues(ref targetScreenWidth, ref targetScreenHeight, ref targetLeftX);

        // A target width of 320 halves every x value.
        sizeOptional.x /= (640f / targetScreenWidth); sizeOptional.y /= (960f / targetScreenHeight);

        for (int i = 0; i < drawPositions.Length; i++)
        {
            drawPositions[i].x /= (640f / targetScreenWidth); drawPositions[i].y /= (960f / targetScreenHeight);
        }

        showTut( 0 );
	}

	public void Update()
	{
	}

    public void showTut( int num )
    {
        if (shown[num] == false)
        {
            showing[num] = true;
            shown[num] = true;
        }
    }

    public void tutDown( int num )
    {
        showing[num] = false;
    }

    public void OnGUI()
    {
        if (mazeManager == null) { return; }
        if (mazeManager.IsPlaying() == false && mazeManager.IsWaiting() == false) { return; }
        if (!Event.current.type.Equals(EventType.Repaint)) { return; }

        for (int i = 0; i < showing.Length; i++)
        {
            if (showing[i] == true)
            {
                // Sprite i sits at column i mod columns and row i / columns counted from the top;
                // texture coordinates start at the bottom, so index 5 on a 4 by 2 sheet reads
                // source rect (0.25, 0, 0.25, 0.5).
                currentSprite.x = i % sprites.x;
                currentSprite.y = (int)(i / sprites.x);
                Graphics.DrawTexture(new Rect(drawPositions[i].x, drawPositions[i].y, sizeOptional.x, sizeOptional.y), pic, new Rect(currentSprite.x * uv_size.x, currentSprite.y * uv_size.y * -1 + (1-uv_size.y), uv_size.x, uv_size.y), 0, 0, 0, 0);
            }
        }
    }

    


}
