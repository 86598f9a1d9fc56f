/*
 * One spawned zombie. Start puts the body at a random x from -145 to 144 and hides the death
 * object just behind it. While play is running, play moves the body every 0.1 s by dx and speed,
 * switching between the first two textures. Tap lowers vitality when a click hits the body. If the
 * body's local y passes 1200, it costs a life, vibrates and the object is destroyed. At zero
 * vitality the death object slides down 22 units every 0.04 s until below -1000, then the object
 * is destroyed.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {

	public GameObject body;
	public GameObject die;

	public Texture2D[] car_tex;
	private int i;

	private float dt;

	public bool isDie;
	public bool isDestroy;
	public float speed;
	public int rate;

	/// <summary>
	/// path picks the sideways movement: empty goes straight, zigzag bounces between the edges.
	/// </summary>
	public enum diraction {zigzag, empty};

	public float dx = -3.0f;
	private bool flag = true;
	public diraction path = diraction.empty;

	public int vitality = 1;

	private void move(diraction zombie_dir){

		switch (zombie_dir) {
		case diraction.empty:
			dx = 0.0f;
			break;
		case diraction.zigzag:
			// Zigzag turns around inside the bands 145 to 160 and -160 to -145. A true flag moves
			// right by 6 per step; Start sets it true for bodies spawned right of 0.
			if (body.transform.position.x < 160 && body.transform.position.x > 145) flag = false;
			if (body.transform.position.x > -160 && body.transform.position.x < -145) flag = true;				
			if (flag) dx = 6.0f;
			else dx = -6.0f;
			break;			
		}
	}	
	
	public void Start () {
		body.renderer.material.mainTexture = car_tex [0];
		body.SetActive (true);
		body.transform.position = new Vector3 (Random.Range (-145, 145), body.transform.position.y, body.transform.position.z);
		die.transform.position = body.transform.position;
		// The death object sits 0.3 further along z than the body.
		die.transform.position += new Vector3(0, 0, 0.3f);
		die.SetActive (false);
		if(body.transform.position.x > 0)
			flag = true;
		else flag = false;
	}

	public void Update () {

		if (!GameManager.isPause) {
			StartCoroutine ("play");
			StartCoroutine ("Tap");
		}	
	}

	void play() {
		dt += Time.deltaTime;
		
		if (!isDie) {
			if (dt > 0.1) {
				move(path);
				// i switches between 0 and 1, so only car_tex[0] and car_tex[1] are used while
				// moving.
				body.renderer.material.mainTexture = car_tex [i];
				body.transform.position += new Vector3 (dx, speed, 0);
				// The death object moves with the body so it appears where the body was hit.
				die.transform.position += new Vector3 (dx, speed, 0);
				i++;
				if (i > 1)
					i = 0;
				dt = 0.0f;
				if (body.transform.localPosition.y > 1200) {
					GameManager.lives--;
					iPhoneUtils.Vibrate();
					AudioManager.isHitCar = true;
					Destroy (gameObject);
				}
			}
		} else if (dt > 0.04) {
			die.transform.position -= new Vector3 (0, 22, 0);
			dt = 0.0f;
			if (die.transform.position.y < -1000) {
				isDestroy = true;
				Destroy (gameObject);
			}
		}
	}

	void Tap () {
		if (Input.GetMouseButtonUp (0)) {
			
			RaycastHit hit;
			Ray mouseClick = Camera.main.ScreenPointToRay (Input.mousePosition);	
			
			if (Physics.Raycast (mouseClick, out hit, 25.0f) && hit.transform == body.transform) {
				// Each hit removes one vitality. The kill bookkeeping runs once, because the
				// hidden body can no longer be hit by the raycast.
				vitality--;
				if(vitality <= 0) {
					body.SetActive (false);
					die.SetActive (true);
					isDie = true;	
					GameManager.count_zombie++;	
					GameManager.kills++;
					GameManager.tap_count_ok++;
					Debug.Log (GameManager.tap_count_ok.ToString ());
					// Score uses integer division. For example, rate 5 on wave 0 gives 5*1/2 = 2.
					GameManager.scores += (rate * (GameManager.current_wave + 1))/2;
				}
			}
		}	
	}
}
