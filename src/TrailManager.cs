/*
 * Keeps a list of fading trail pieces for player, prisoner and patrol paths and draws them over
 * the maze. AddTrailData turns a grid cell, a sprite number and flips into a placed, timed
 * TrailData. Update counts each timer down while play runs and drops expired pieces. DrawTrails
 * sets each piece's alpha to its remaining share of its style's fade time.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailManager : MonoBehaviour {

	public	float			trailFadeTimePlayer;
	public	float			trailFadeTimePrisoner;
	public	float			trailFadeTimePatrol;
	
	public	Texture2D		playerTrail;
	public	Texture2D		prisonerTrail;
	public	Texture2D		patrolTrail;
	
	public	Vector2			spriteSize;
	
	private Vector2			uv_size;
	
	private List<TrailData> trailList = new List<TrailData>();
	
	
	
	private MazeManager mazeManager;
	private MazeData_Header mazeHeader;
	
	public MultiSpriteSheetAnimator dusty1;
	
	
	// Use this for initialization
	void Start () {
		GameObject gameobj = GameObject.Find("MazeManager");
		if(gameobj != null)
		{
			mazeManager = gameobj.GetComponent<MazeManager>();
			mazeHeader = mazeManager.CurrentMaze.GetComponent<MazeData_Header>();
		}
		
		// The UV cell size comes from the player texture alone, so all three trail sheets need the
		// same dimensions.
		uv_size.x = spriteSize.x / playerTrail.width;
		uv_size.y = spriteSize.y / playerTrail.height;
		
		// dusty1 is found by object name, which replaces any value set on the public field.
		GameObject nObj = GameObject.Find("dusty1");
		dusty1 = nObj.GetComponent<MultiSpriteSheetAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mazeManager.IsPlaying() == false)
		{
			return;
		}
		
		// The loop walks backwards so RemoveAt does not shift entries not yet visited; each
		// TrailData is a struct copy, so the updated timer must be written back.
		for(int i = trailList.Count - 1; i>-1;i--)
		{
			TrailData td = trailList[i];
			td.timer -= Time.deltaTime;
			if(td.timer <= 0)
			{
				trailList.RemoveAt(i);
			}
			else
			{
				trailList[i] = td;
			}
		}
	}
	
	public void AddTrailData(Vector2 vfrom, Vector2 vto, TrailStyles style, int spriteNum, bool flipH, bool flipV, int distance, float speed)
	{
		TrailData td = new TrailData();
		// location is the top-left pixel of the from cell, without the +1 used for drawing
		// prisoners.
		td.location.x = mazeHeader.xOffset + (vfrom.x * mazeHeader.myBoxSize);
		td.location.y = mazeHeader.yOffset + (vfrom.y * mazeHeader.myBoxSize);
		
		td.style = style;
		
		td.h_offset = ((spriteNum-1) * uv_size.x);
		td.v_offset = ((spriteNum/2) - 1 ) * uv_size.y;
		
		// Sprite 1 samples the first sheet cell, sprite 2 the cell to its right, and any other
		// number the cell below the first.
		if(spriteNum == (int)TrailStyles.Straight)
		{
			td.v_offset = 0;
			td.h_offset = 0;
		}
		else if(spriteNum == (int)TrailStyles.Rightangle)
		{
			td.v_offset = 0;
			td.h_offset = uv_size.x;
		}
		else
		{
			td.v_offset = uv_size.y;
			td.h_offset = 0;
		}
		
		
		//if the flip is true, move the offset then set to neg
		if(flipV == true)
		{
			// A flip moves the offset by one cell and negates the size, so the same cell is
			// sampled mirrored rather than its neighbour.
			td.v_offset -= uv_size.y;
			td.v_flip = -1;
		}
		else
		{
			td.v_flip = 1;
		}
		//same again for h
		if(flipH == true)
		{
			td.h_offset += uv_size.x;
			td.h_flip = -1;
		}
		else
		{
			td.h_flip = 1;
		}
		
		float fadeTimePrisonerXSpeed = trailFadeTimePrisoner;
		// A positive distance shortens the prisoner fade time by distance times speed divided by
		// 20; for example, fade 3, distance 10 and speed 4 give 1 second.
		if(distance > 0)
		{
			fadeTimePrisonerXSpeed = trailFadeTimePrisoner - ((distance * speed) / 20);
		}
		
		if(style == TrailStyles.Player)
		{
			td.timer = trailFadeTimePlayer;
		}
		else if(style == TrailStyles.Prisoner)
		{
			td.timer = fadeTimePrisonerXSpeed;
		}
		else
		{
			td.timer = trailFadeTimePatrol;
		}

		
		trailList.Add(td);
	}
	
	public void DrawTrails()
	{
		// During a transition, pieces shift by the transition offset minus the screen height plus
		// the header height, matching PrisonerManager.DrawPrisoners.
		int transitionOffset = 0;
		if(mazeManager.IsTransitioning())
		{
			transitionOffset = (int)mazeManager.GetTransitionOffset();
			transitionOffset -= mazeManager.targetScreenHeight;
			transitionOffset += mazeManager.headerHeight;
		}
		
		Color col = new Color(0.5f,0.5f,0.5f,1);
		float fadeOffset;
		
		bool isOnLast = mazeManager.IsOnLastPrisoner();
		
		
		foreach(TrailData td in trailList)
		{
			if(td.style == TrailStyles.Player)
			{
				fadeOffset = trailFadeTimePlayer;
			}
			else if(td.style == TrailStyles.Prisoner)
			{
				fadeOffset = trailFadeTimePrisoner;
			}
			else
			{
				fadeOffset = trailFadeTimePatrol;
			}
			
			// Alpha is measured against the style's full fade time, so a shortened prisoner piece
			// starts faint; 1 second left out of 3 gives alpha 0.33.
			col.a = (td.timer/fadeOffset);
			
			if(td.style == TrailStyles.Player)
			{
				col.r = 0.5f;
				col.g = 0.5f;
				col.b = 0.5f;
				Graphics.DrawTexture(new Rect(td.location.x, 
					transitionOffset + td.location.y, 
					mazeHeader.myBoxSize, 
					mazeHeader.myBoxSize),
					playerTrail,
					new Rect(td.h_offset, 
					td.v_offset * -1 + (1 - uv_size.y), 
					uv_size.x * td.h_flip, 
					uv_size.y * td.v_flip ),
					0,0,0,0,
					col);
			}
			else if(td.style == TrailStyles.Prisoner)
			{
				// Prisoner pieces take a different tint while MazeManager reports the last
				// prisoner.
				if(isOnLast == true)
				{
					col.r = 0.5f;
					col.g = 0.5f;
					col.b = 0.05f;
				}
				else
				{
					col.r = 0.5f;
					col.g = 0.28f;
					col.b = 0.1f;
				}
				
				Graphics.DrawTexture(new Rect(td.location.x, 
					transitionOffset + td.location.y, 
					mazeHeader.myBoxSize, 
					mazeHeader.myBoxSize),
					prisonerTrail,
					new Rect(td.h_offset, 
					td.v_offset * -1 + (1 - uv_size.y), 
					uv_size.x * td.h_flip, 
					uv_size.y * td.v_flip ),
					0,0,0,0,
					col);
			}
			else
			{
				col.r = 0.3f;
				col.g = 0.3f;
				col.b = 0.5f;
				Graphics.DrawTexture(new Rect(td.location.x, 
					transitionOffset + td.location.y, 
					mazeHeader.myBoxSize, 
					mazeHeader.myBoxSize),
					patrolTrail,
					new Rect(td.h_offset, 
					td.v_offset * -1 + (1 - uv_size.y), 
					uv_size.x * td.h_flip, 
					uv_size.y * td.v_flip ),
					0,0,0,0,
					col);
			}
		}
	}
	
	/// <summary>
	/// Clears every piece so nothing from the old maze is drawn on the next one.
	/// </summary>
	public void NextMaze()
	{
		for(int i = trailList.Count-1; i>-1; i--)
		{
			trailList.RemoveAt(i);
		}
	}
}

// The shapes are the trail sheet's sprite numbers 1, 2 and 3.
public enum TrailStyles
{
	Straight	= 1,
	Rightangle	= 2,
	Corner		= 3,
	Player,
	Prisoner,
	Patrol
}

/// <summary>
/// timer holds the seconds left, and the offsets and flips are UV values already worked out by
/// AddTrailData.
/// </summary>
public struct TrailData
{
	public	Vector2			location;
	public	TrailStyles		style;
	public	float			h_offset;
	public	float			v_offset;
	public	int				h_flip;
	public	int				v_flip;
	public	float			timer;
}
