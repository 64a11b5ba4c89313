/*
 * Plays short sprite-sheet animations as particles drawn in the GUI. Start works out sprite size,
 * sprite count, loop bounds and UV size from the sheet. poof adds a particle at the first frame of
 * a chosen loop, Update advances every particle, and OnGUI draws them on repaint, shifted by the
 * maze transition offset. poof reads loopStart, so Start must have run with a sheet assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiSpriteSheetAnimator : MonoBehaviour {
	
	//instantiated at runtime
	private MazeManager mazeManager;
	//users should set in inspector
	public Texture2D sheet;
	public int animationDelay;
	/// <summary>
	/// Exclusive end frame of each loop in row-major order; a trailing 0 becomes
	/// spriteCountOptional. For example, {4, 0} on a 4x2 sheet gives loops 0-3 and 4-7.
	/// </summary>
	public int[] loopsOptional;
	
	public Vector2 sprites;
	public int spriteCountOptional;
	public Vector2 spriteSizeOptional;

	private List<Particle> parts = new List<Particle>();	
	
	private int[] loopStart;
	private Vector2 uv_size;
	
	private bool texture_missing;
	
	
	
	// Use this for initialization
	void Start () {
		
		GameObject mazeManagerGo = GameObject.Find("MazeManager");
		if (mazeManagerGo != null)
		{	
			mazeManager = mazeManagerGo.GetComponent(typeof(MazeManager)) as MazeManager;			
		}

		
		if (sheet == null)
		{
			texture_missing = true;
			return;
		}
		if (spriteSizeOptional.x == 0)
		{
			// Only x is tested. When it is zero, both sizes come from the grid, so a 512-wide
			// sheet with 4 columns gives 128.
			spriteSizeOptional.x = sheet.width/sprites.x;
			spriteSizeOptional.y = sheet.height/sprites.y;			
		}
		
		if (spriteCountOptional == 0) spriteCountOptional = (int)sprites.x*(int)sprites.y;
		
		if (loopsOptional.Length == 0)
		{
			loopsOptional = new int[1];
			loopsOptional[0] = 0;
			loopStart = new int[1];			
		}
		else
		{
			loopStart = new int[loopsOptional.Length];
		}
		
		if (loopsOptional[loopsOptional.Length-1] == 0)
			loopsOptional[loopsOptional.Length-1] = spriteCountOptional;		
		
		loopStart = new int[loopsOptional.Length];
		// Each loop starts where the previous loop ends.
		for(int i = 1; i < loopStart.Length; i++)
		loopStart[i] = loopsOptional[i-1];		
		
		loopStart[0] = 0;
		
		uv_size.x = (spriteSizeOptional.x/sheet.width);
		uv_size.y = (spriteSizeOptional.y/sheet.height);
	}
	
	// Update is called once per frame
	void Update () {
		AnimateMe();
	}
	
	void OnGUI()
	{
		if (!Event.current.type.Equals(EventType.Repaint))
			return;
		
		float transitionOffset = 0;
		if (mazeManager != null && mazeManager.IsTransitioning())
		{
			transitionOffset = mazeManager.GetTransitionOffset();
		}
		
		if (texture_missing == true){
			print("You do not have a texture assigned to "+this);
			return;
		}
		
		for (int i = 0; i < parts.Count; i++){
			
			// Rows count down from the top of the texture, so v is 1 - (row+1)*uv_size.y. A
			// negative UV size with a matching offset mirrors the frame.
			Graphics.DrawTexture(new Rect(parts[i].drawPosition.x,parts[i].drawPosition.y+transitionOffset,parts[i].size.x,parts[i].size.y), sheet, new Rect((parts[i].currentSprite.x*uv_size.x)+parts[i].h_offset,((parts[i].currentSprite.y*uv_size.y)*-1.0f)+(1.0f-uv_size.y)+parts[i].v_offset,uv_size.x*parts[i].h_flip,uv_size.y*parts[i].v_flip), 0,0,0,0);
		}
	}

	public void poof(float whereX, float whereY, float sizeX, float sizeY, int cLoop, bool flipH, bool flipV)
	{
		Particle p = default(Particle);
		p.currentDelay = animationDelay;		
		p.drawPosition.x= whereX;		
		p.drawPosition.y= whereY;
		p.size.x = sizeX;		
		p.size.y = sizeY;		
		p.currentLoop = cLoop;
		// The frame index becomes a column and row; start 5 with 4 columns gives column 1, row 1.
		p.currentSprite.x = loopStart[p.currentLoop]%(int)sprites.x;
		p.currentSprite.y = (int)(loopStart[p.currentLoop]/sprites.x);
		if (flipH){
			p.h_flip = -1;		
			p.h_offset = uv_size.x;
		}else{
			p.h_flip = 1;
			p.h_offset = 0;
		}
		if (flipV){
			p.v_flip = -1;
			p.v_offset = uv_size.y;
		}else{
			p.v_flip = 1;
			p.v_offset = 0;			
		}
		parts.Add(p);
	}
	
	public void AnimateMe()
	{
		for (int i = 0;i < parts.Count; i++){
			Particle tmp = parts[i];
			tmp.currentDelay--;
			// With a delay of 3, each frame stays for three updates.
			if (tmp.currentDelay <= 0){
				tmp.currentDelay = animationDelay;
				tmp.currentSprite.x ++;
				if (tmp.currentSprite.x == sprites.x)
				{
					tmp.currentSprite.x -= sprites.x;
					tmp.currentSprite.y ++;
					if (tmp.currentSprite.y == sprites.y)
						tmp.currentSprite.y -=sprites.y;
				}
				// Removes the particle once its 1-based frame passes the loop end, or when it
				// wraps to frame 0. For example, with end 4, moving to row 1 gives 5 > 4.
				if ( (tmp.currentSprite.y*sprites.x)+tmp.currentSprite.x+1 > loopsOptional[tmp.currentLoop] || tmp.currentSprite.y+tmp.currentSprite.x == 0  )
				{
					// Stepping i back keeps the shifted next particle from being skipped.
					parts.RemoveAt(i);
					i--;
					continue;
				}
			}
			// Particle is a struct, so the changed copy must be stored back.
			parts[i] = tmp;
		}	
	}	
}

public struct Particle {
	public int currentDelay;
	public int currentLoop;
	public Vector2 currentSprite;
	public Vector2 drawPosition;
	public Vector2 size;
	public int h_flip;
	public int v_flip;
	public float h_offset;
	public float v_offset;
}
