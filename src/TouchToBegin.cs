/*
 * Draws a pulsing prompt image near the bottom of the target screen while isShowing is set and
 * MazeManager is neither paused nor in recap. Its alpha swings between 0.25 and 0.5 in steps of
 * 0.01 on every unpaused frame.
 */
using UnityEngine;

public class TouchToBegin : MonoBehaviour {

	private MazeManager mazeManager;
	
	public	Texture2D 	pic;
	public	bool 		isShowing = false;
	private Vector2 	pos;
	private Vector2 	size;
	
	private bool 		fadeIn = false;
	private float 		fade = 0.5f;
	
	// Use this for initialization
	void Start () {
		int writewidth = 0;
		int writeheight = 0;
		int xOffset = 0;

		MobileHelper.GetTargetScreenValues(ref writewidth, ref writeheight, ref xOffset);
		
		GameObject gameobj = GameObject.Find("MazeManager");
		if(gameobj != null)
		{
			mazeManager = gameobj.GetComponent<MazeManager>();
		}
		
		// Integer division sizes the prompt from the target area; for example, 640 by 960 gives
		// 512 by 128, placed at xOffset plus 64 and y 816.
		size.x = (writewidth / 5) * 4;
		size.y = (writeheight / 15) * 2;
		pos.x = xOffset + (writewidth / 10);
		pos.y = (writeheight / 20) * 17;
	}
	
	// Update is called once per frame
	void Update () {
		if(mazeManager.IsPaused())
		{
			return;
		}
		
		if(fadeIn == true)
		{
			fade += 0.01f;
			if(fade >= 0.5f)
			{
				fadeIn = false;
			}
		}
		else
		{
			fade -= 0.01f;
			if(fade <= 0.25f)
			{
				fadeIn = true;
			}
		}
	}
	
	void OnGUI()
	{
		// Drawing only in the Repaint event keeps the texture from being issued once for every GUI
		// event.
		if(mazeManager.IsPaused() || mazeManager.IsRecapped() || !Event.current.type.Equals(EventType.Repaint))
		{
			return;
		}
		
		float gray = 0.5f;
		
		if(isShowing == true)
		{
			Graphics.DrawTexture(new Rect(pos.x, 
				pos.y, 
				size.x,
				size.y),
				pic,
				MobileHelper.ToUVRect( new Rect(710, 11, 283, 97), 1024),
				0,0,0,0,
				new Color(gray, gray, gray, fade) );
		}		
	}
}
