/*
 * Plays frame loops from a grid sprite sheet and draws the current frame when asked. Frames are
 * numbered row by row from the top left. loopsOptional holds each loop's exclusive end frame, and
 * Start derives each loop's start from the end of the loop before it. AnimateMe advances one frame
 * every animationDelay calls, changeAnimation jumps to a loop's first frame and can queue a loop
 * to follow, and showMe draws with whatever mirroring the flip methods set.
 */
using UnityEngine;

public class SpriteSheetAnimator : MonoBehaviour {
	
	public	Texture2D 	sheet;
	public	Vector2		sprites;
	
	public	int			spriteCountOptional;
	public	Vector2		spriteSizeOptional;
	
	public	int			animationDelay;
	
	private int 		currentDelay;
	
	/// <summary>
	/// For example, {4, 8, 0} on a 4 by 3 sheet gives loops 0-3, 4-7 and 8-11, because the trailing
	/// 0 is replaced by the sprite count.
	/// </summary>
	public  int[]		loopsOptional;
	
	private int[]		loopStart;
	private Vector2		currentSprite;
	
	private Vector2 	uv_size;
	
	private int 		h_flip = 1;
	private int 		v_flip = 1;
	private float 		h_offset = 0;
	private float 		v_offset = 0;
	
	private int 		currentLoop;
	private int 		nextLoop;
	
	private bool 		texture_missing = false;
	
	// Use this for initialization
	void Start () {
		currentDelay = animationDelay;
		if(sheet == null)
		{
			texture_missing = true;
			return;
		}
		
		// if optional setting not set, set them
		if(spriteSizeOptional.x == 0)
		{
			// Without explicit sizes, each sprite's pixel size is the sheet size divided by the
			// columns and rows.
			spriteSizeOptional.x = (sheet.width / sprites.x);
			spriteSizeOptional.y = (sheet.height / sprites.y);
		}
		
		if(spriteCountOptional == 0)
		{
			spriteCountOptional = (int)sprites.x * (int)sprites.y;
		}
		
		// An empty list becomes a single loop covering the whole sheet.
		if(loopsOptional.Length == 0)
		{ 
			loopsOptional = new int[1];
			loopsOptional[0] = 0;
			
			loopStart = new int[1];
		}
		else
		{
			loopStart = new int[loopsOptional.Length];
		}
		
		// if the last zero isnt there, add the size
		if(loopsOptional[loopsOptional.Length-1] == 0)
		{
			loopsOptional[loopsOptional.Length-1] = spriteCountOptional;
		}
		
		// set the loop start points
		loopStart = new int[loopsOptional.Length];
		for(int i=1;i<loopStart.Length;i++)
		{
			loopStart[i] = loopsOptional[i-1];
		}
		loopStart[0] = 0;
		
		currentLoop = 0;
		
		// setup uv size
		uv_size.x = spriteSizeOptional.x / sheet.width;
		uv_size.y = spriteSizeOptional.y / sheet.height;
		
		currentSprite.x = 0;
		currentSprite.y = 0;
		
		h_offset = v_offset = 0;
		h_flip = v_flip = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void AnimateMe()
	{
		currentDelay--;
		// When the delay runs out the frame moves on. If it passes the loop's end or wraps back to
		// frame 0, it returns to the loop's start or switches to a queued loop. For example, with
		// 4 columns in loop 4-7, frame 7 steps to 8, 8 + 1 > 8, so it goes back to 4.
		if(currentDelay <= 0)
		{
			currentDelay = animationDelay;
			currentSprite.x++;
			if(currentSprite.x == sprites.x)
			{
				currentSprite.x -= sprites.x;
				currentSprite.y++;
				
				if(currentSprite.y == sprites.y)
				{
					currentSprite.y -= sprites.y;
				}
			}
			
			//is it the end of the current set and a next loop
			if(		(currentSprite.y * sprites.x) + currentSprite.x + 1 > loopsOptional[currentLoop] 
				||	(currentSprite.y * sprites.x) + currentSprite.x == 0
				)
			{
				// if the next loop isnt 0
				if(nextLoop != 0)
				{
					// A queued value of 0 counts as no queue, so loop 0 can only be entered
					// through changeAnimation's first argument.
					currentLoop = nextLoop;
					nextLoop = 0;
				}
				
				// set to loop start
				currentSprite.x = (loopStart[currentLoop] % sprites.x);
				currentSprite.y = (int)(loopStart[currentLoop] / sprites.x);
			}
		}
	}
	
	public void showMe(float whereX, float whereY, float sizeX, float sizeY)
	{
		if(texture_missing == true)
		{
			print("You do not have a texture assigned to "+this);
			return;
		}	
		
		
		// v counts rows down from the top, so row y starts at 1 - (y + 1) times the uv height. A
		// flip uses a negative size plus a one-cell offset, so the same cell is sampled mirrored.
		Graphics.DrawTexture(new Rect(whereX, 
			whereY,
			sizeX,
			sizeY),
			sheet,
			new Rect(currentSprite.x * uv_size.x + h_offset,
			currentSprite.y * uv_size.y * -1 + (1 - uv_size.y) + v_offset,
			uv_size.x * h_flip,
			uv_size.y * v_flip ),
			0,0,0,0 );
	}
	
	public void changeAnimation(params int[] num)
	{
		currentLoop = num[0];
		nextLoop = 0;
		if(num.Length > 1)
		{
			nextLoop = num[1];
		}
		
		currentSprite.x = (loopStart[currentLoop] % sprites.x);
		currentSprite.y = (int)(loopStart[currentLoop] / sprites.x);
	}
	
	public void flipHorizontal(bool isIt)
	{
		if(isIt == true)
		{
			h_flip = -1;
			h_offset = uv_size.x;
		}
		else
		{
			h_flip = 1;
			h_offset = 0;
		}
	}
	
	public void flipVertical(bool isIt)
	{
		if(isIt == true)
		{
			v_flip = -1;
			v_offset = uv_size.y;
		}
		else
		{
			v_flip = 1;
			v_offset = 0;
		}
	}
}
