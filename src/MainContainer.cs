/*
 * Scales this object by the ratio of the camera's visible world width and height to an 800 by 1280
 * design size. Content laid out at that size then fills the screen.
 */
using UnityEngine;

public class MainContainer : MonoBehaviour {
	
	public int DEFAULT_WIDTH = 800;
	public int DEFAULT_HEIGHT = 1280;
	
	void Start () {

		// Keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		initScreen ();
	}
	
	void initScreen () {
		
		Vector3 p1 = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0));
		Vector3 p2 = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		
		// Width and height are cut to whole world units before the ratio is taken. For example, a
		// visible width of 400 scales x by 400/800 = 0.5.
		int screenWidth = (int)(p2.x - p1.x);
		int screenHeight = (int)(p2.y - p1.y);
		
		Vector3 scale = transform.localScale;
		
		scale.x *= (float)screenWidth / DEFAULT_WIDTH;
		scale.y *= (float)screenHeight / DEFAULT_HEIGHT;
		
		transform.localScale = scale;
	}
}
