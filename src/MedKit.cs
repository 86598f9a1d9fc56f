/*
 * A med kit the player taps to recover. While lives are at most one and play is running, it waits
 * a random 30 to 44 s, then moves down 7 units per frame. A tap sets lives to 2, sends it up at 16
 * units per frame and fades its alpha by 16 per frame. Once it enters one of two off-screen y
 * bands, isLeave resets it to a random x at its start height, fully opaque and still.
 */
using UnityEngine;

public class MedKit : MonoBehaviour {
	
	private float speed;
	private byte a;
	private bool flag;
	private Vector3 start_pos;
	/// <summary>
	/// i is the alpha byte applied each frame, and a is how much it drops per frame; a stays 0
	/// until a tap.
	/// </summary>
	private byte i = 255;
	private float dt;
	private int delay;

	void Start () {

		start_pos = transform.position;
		delay = Random.Range (30, 45);
	}

	void init () {
		transform.position = new Vector3 (Random.Range (-90, 90), start_pos.y, start_pos.z);
		flag = false;
		speed = 0.0f;
		i = 255;
		a = 0;
		medKitSetColor (new Color32(255, 255, 255, 255));
	}	
	
	void Update () {

		Tap ();
		if (isLeave ()) {
			stop();
		} else {
			play ();
		}
	}

	void Tap () {
		medKitSetColor (new Color32(255, 255, 255, i));
		// Subtracting only while i is at least 17 keeps the byte from wrapping below zero. With a
		// at 16, alpha goes 255, 239 and so on down to 15, then is set to 0.
		if (i >= 17)
			i -= a;
		else i = 0;
		
		
		if (Input.GetMouseButtonUp(0)) {

			RaycastHit hit;
			Ray mouseClick = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(mouseClick, out hit, 25.0f) && hit.transform == transform) {

				speed = 16.0f;
				flag = true;
				a = 16;
				// Lives are set to 2, not increased, and Blood.temp_lives is given the same value.
				GameManager.lives = 2;
				Blood.temp_lives = 2;
				AudioManager.isMedKit = true;
			}
		}
	}
	void medKitSetColor (Color32 col){
		// The material is switched to the Transparent/Diffuse shader so the alpha in col shows as
		// fading.
		gameObject.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
		Color32 oldColor = gameObject.renderer.material.GetColor("_Color");
		oldColor.a = 0x0000;
		oldColor.r = 0x0000;
		oldColor.g = 0x0000;
		oldColor.b = 0x0000;
		gameObject.renderer.material.SetColor("_Color", oldColor);
		gameObject.renderer.material.SetColor("_Color", col);
	}

	void play () {

		if(GameManager.lives <= 1 && GameManager.isPause != true) {
			dt += Time.deltaTime;
			// Only a kit that has not been tapped starts falling. dt restarts and a new delay is
			// drawn for its next appearance.
			if(!flag && dt > delay) {
				speed = -7.0f;
				dt = 0.0f;
				delay = Random.Range(30, 45);
			}
			transform.position += new Vector3(0, speed, 0);
		} else if (flag && !isLeave()) {
			transform.position += new Vector3(0, speed, 0);
		}
	}

	void stop() {
		init ();
		speed = 0.0f;
	}
	
	bool isLeave() {
		
		// The kit counts as gone only inside these open bands. init is also called here, so stop's
		// own call to init repeats the reset.
		if ((transform.position.y < -1000 && transform.position.y > -1500) || 
		    (transform.position.y > 1300 && transform.position.y < 1500)) {
			init ();
			return true;
		} else {
			return false;
		}
	}
}
