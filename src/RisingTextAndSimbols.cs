/*
 * Shows a one-shot texture effect that go() starts at a given spot. Type 0 rises by riseSpeed
 * pixels per frame, and type 1 grows in place until it reaches scaleMax. After fadeDelayOptional
 * frames its alpha drops from 0.5 by fadeSpeedOptional each frame, and drawing stops once alpha
 * reaches 0.
 */
using UnityEngine;

public class RisingTextAndSimbols : MonoBehaviour {
	public Texture2D  	pic;
	private Vector2  	size;               //size to scale up to when called
	public float		scaleMax;
	public float		scaleSpeed;
	private float		scaleCurrent;
	public float    	riseSpeed;
	public int      	fadeDelayOptional;
	private int 	 	currentFadeDelay;
	public float    	fadeSpeedOptional;
	private Vector2  	pos;
	private bool  		showing;
	private float 		fade 				= 0.5f;
	
	public	Vector2		sourcePos;
	public	Vector2		sourceSize;
	
	public	int			type = 0;
	
	void Start()
	{
		// With the 0.02 default, the effect fades from 0.5 to 0 in 25 frames after its delay.
		if(fadeSpeedOptional == 0)
		{
			fadeSpeedOptional = 0.02f;
		}
	}
	
	void Update()
	{	
		if(type == 0)
		{
			pos.y -= riseSpeed;
		}
		else if (type == 1)
		{
			if(scaleCurrent < scaleMax)
			{
				scaleCurrent += scaleSpeed;
			}
		}
		if(currentFadeDelay > 0)
		{
			currentFadeDelay--;
		}
		else
		{
			fade -= fadeSpeedOptional;
			if(fade <= 0)
			{
				showing = false;
			}
		}
	}
	
	public void go(float whereX, float whereY, float sized)
	{		
		currentFadeDelay	= fadeDelayOptional;
		fade = 0.5f;
		pos.x = whereX;
		pos.y = whereY;
		showing = true;
		size.x = sized;
		size.y = sized;
		scaleCurrent = 0.1f;
	}
	
	void OnGUI()
	{
		float col = 0.5f;
		if(showing == true && Event.current.type.Equals(EventType.Repaint))
		{
			if(type == 0)
			{
				// The source y is flipped to pic.height - sourceSize.y - sourcePos.y, turning a
				// top-based pixel region into a bottom-based one.
				Graphics.DrawTexture(new Rect(pos.x, 
					pos.y, 
					size.x,
					size.y),
					pic,
					MobileHelper.ToUVRect( new Rect(sourcePos.x, pic.height - sourceSize.y - sourcePos.y, sourceSize.x, sourceSize.y), pic.width),
					0,0,0,0,
					new Color(col,col,col,fade) );
			}
			else if(type == 1)
			{
				// Shifting by half the added size keeps the growing rect centred; size 40 at scale
				// 0.5 is drawn 60 wide, starting 10 pixels to the left.
				Graphics.DrawTexture(new Rect(pos.x - ((size.x*scaleCurrent)     / 2),
					pos.y - ((size.y*scaleCurrent) / 2),
					size.x + (size.x*scaleCurrent),
					size.y + (size.y*scaleCurrent)),
					pic,
					MobileHelper.ToUVRect( new Rect(sourcePos.x, pic.height - sourceSize.y - sourcePos.y, sourceSize.x, sourceSize.y), pic.width),
					0,0,0,0,
					new Color(col,col,col,fade) );
			}			
		}
	}
}
