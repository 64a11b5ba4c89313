using UnityEngine;

public class SplashLoading : MonoBehaviour {
	
	public Texture2D splashImage;
	
	private int oneFrame;
	
	// Use this for initialization
	public void Start () 
	{
		oneFrame = 0;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		oneFrame++;
		if (oneFrame > 30)
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	public void OnGUI () 
	{
      if (Event.current.type.Equals(EventType.Repaint))
      {
			Graphics.DrawTexture(new Rect(0,0,Screen.width,Screen.height), splashImage);
		}
    }
}
