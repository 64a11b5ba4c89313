/*
 * Draws the warning art across the header band at half gray, starting at 0.5 alpha and losing 0.02
 * on each drawMe call, so it hides itself after about 25 draws. Calling go restarts the fade and
 * plays the tick through the object's AudioSource.
 */
using UnityEngine;

// The last five seconds: a flash over the timer and a tick each second.
public class WarningTime : MonoBehaviour {

	public	Texture2D	pic;
	public	AudioClip	sound_tick;
	public	bool		showing = false;
	
	private float		fade = 0.5f;
	private MazeManager	mazeManager;
	
	void Start () {
		mazeManager = GetComponent<MazeManager>();
	}
	
	public void go()
	{
		showing = true;
		fade = 0.5f;
		if(MobileHelper.FXEnabled())
		{
			audio.PlayOneShot(sound_tick);
		}
	}
	
	public void done()
	{
		showing = false;
	}
	
	public void drawMe()
	{
		if(showing == true)
		{
			float gray = 0.5f;
			
			Graphics.DrawTexture(new Rect(mazeManager.targetLeftX, 
				0, 
				mazeManager.targetScreenWidth,
				mazeManager.headerHeight),
				pic,
				new Rect(0, 0, 1, 1),
				0,0,0,0,
				new Color(gray, gray, gray, fade) );
			
			fade -= 0.02f;
			if(fade <= 0)
			{
				showing = false;
			}
		}
	}
}
