using UnityEngine;

public class MobileHelper : MonoBehaviour
{	
	
	/*	Assumes you will be using a square texture (mipMapped) with all your sprites.
		UVs are used for sprite locating and placement on the texture. The pixel size
		of your source graphic will usually be required in this calculation. An example 
		of how this function might be used:
		
		Using a screen size of 480 x 320 and a texture of size 512 (2^9), you can use the screen - pixel
		length to compute the uvs of a given atlased image on your texture sheet.

		Rect uv = MobileHelper.ToUVRect(new Rect(24,120,200,200), 512);
	*/
    public static Rect ToUVRect(Rect pixelRect, float imageSize)
    {
		float uv = 1.0f/imageSize;
		return new Rect(pixelRect.x*uv,pixelRect.y*uv,pixelRect.width*uv,pixelRect.height*uv);
    }	
	// use when the width and height of your texture differ
	public static Rect ToUVRectXY(Rect pixelRect, float imageWidth, float imageHeight)
	{
		float uvW = 1.0f/imageWidth;
		float uvH = 1.0f/imageHeight;
		
		return new Rect(pixelRect.x*uvW,pixelRect.y*uvH,pixelRect.width*uvW,pixelRect.height*uvH);
	}
	
	/* 	A touch's y position is bottom up, just like all texture coods. This
		is a problem because we do not enforce that. This function returns
		the first touch provided a touch event has occured. The function will
		return Vector2.zero otherwise (0,0).
	*/
	public static Vector2 GetFirstTouchPosition()
	{		
		Vector2 ret = Vector2.zero;
		if (Input.touchCount > 0)
		{	
			Touch firstTouch = Input.GetTouch(0);
			Vector2 rawPosition = firstTouch.position;
			ret = new Vector2(rawPosition.x, Screen.height-rawPosition.y);
		}
		return ret;
	}
	
	//As above, but will return only if the touch was recorded in the begin touch phase.
	public static Vector2 GetFirstTouchPositionBegan()
	{
		Vector2 ret = Vector2.zero;		
		if (Input.touchCount > 0)
		{
			Touch firstTouch = Input.GetTouch(0);
			if (firstTouch.phase == TouchPhase.Began)
			{
				Vector2 rawPosition = firstTouch.position;
				ret = new Vector2(rawPosition.x, Screen.height-rawPosition.y);				
			}
		}
		return ret;	
	}
	
	/*	In general, this method should end up returning a screen that is a fixed
		ration of width to height (150y x 100x, 3:2 ratio, 1.5). Depending on
		screen resolution this may produce different final screen sizes. Use
		the X to manually position UI elements, as the overall starting point 
		of the screen is offset when necessary to meet the fixed width:height
		ratio requirement.
	*/
	
	public static void GetTargetScreenValues(ref int width, ref int height, ref int leftX)
	{
		width = Screen.width;		
		height = (int)(Screen.width*1.5);
		if (height>Screen.height)
		{
			height = Screen.height;
			width = (int)(height/1.5);
		}		
		leftX = (Screen.width-width)/2;
	}
	
	public static bool MusicEnabled()
	{
		if (PlayerPrefs.GetInt("MusicMuted") == 1) return false;
		return true;
	}
	
	public static bool FXEnabled()
	{
		if (PlayerPrefs.GetInt("FXMuted") == 1) return false;
		return true;
	}
	
	public static void EnableMusic(bool state)
	{ 
		if (state)
			PlayerPrefs.SetInt("MusicMuted", 0);
		else
			PlayerPrefs.SetInt("MusicMuted", 1);
	}
	
	public static void EnableFX(bool state)
	{ 
		if (state)
			PlayerPrefs.SetInt("FXMuted", 0);
		else
			PlayerPrefs.SetInt("FXMuted", 1);		
	}
	
	//does both music and sound at the same time.
	public static void EnableAudio(bool state)
	{
		EnableMusic(state);
		EnableFX(state);
	}
	
	
	//basic thousands formatter (using commas)
	
	public static string ThousandsFormat(int number)
	{
		if (number < 1000 || number > 999999999)
			return string.Empty+number;
		
		string ret = string.Empty;
		if (number < 1000000) //just do the 1,x00 1,xx0 and 1,xxx
		{
			int thousands = number/1000;
			int remainder = number%1000;
			
			ret = thousands+",";
			if (remainder < 100)
				ret+="0";
						
			if (remainder < 10)
				ret+="0";
			
			ret=ret+remainder;
			return ret;
		}
		
		int millions = number/1000;
		int thousandsRemainder = number%1000;
		
		int trueThousands = millions/1000;
		int trueThousandsRemainder = millions%1000;
		
		ret = trueThousands+",";
		if (trueThousandsRemainder < 100)
			ret+="0";
						
		if (trueThousandsRemainder < 10)
			ret+="0";
		
		ret=ret+trueThousandsRemainder+",";
		if (thousandsRemainder < 100)
			ret+="0";
						
		if (thousandsRemainder < 10)
			ret+="0";
		
		ret=ret+thousandsRemainder;
		return ret;
	}
}
