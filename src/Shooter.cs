/*
 * Shows a short shot effect. A left-click release while play is running that hits any collider
 * except objects named "BtnPause" or "BtnSound" plays the shot sound. It also moves boom to the
 * click's world x and y at z -8 and restarts the timer. Both effect objects are shown while the
 * timer is under 0.1 s.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {

	public GameObject boom;	
	public GameObject shoot;
	/// <summary>
	/// Starting at 1 keeps the effect hidden until the first shot.
	/// </summary>
	private float dt = 1.0f;

	void Start () {
		boom.SetActive (false);
		shoot.SetActive (false);
	}

	void Update () {
		
		dt += Time.deltaTime;
		
		// dt is reset after this check, so the effect appears on the frame after a shot. It hides
		// once 0.1 s has built up, which is about six frames at 60 fps.
		if (dt < 0.1f) {
			boom.SetActive (true);
			shoot.SetActive (true);
		} else if (dt > 0.1f) {
			boom.SetActive(false);
			shoot.SetActive (false);
		}
		
		
		if (Input.GetMouseButtonUp (0)) {
			
			RaycastHit hit;
			Ray mouseClick = Camera.main.ScreenPointToRay (Input.mousePosition);	
			
			if (Physics.Raycast (mouseClick, out hit, 25.0f)) {

				if(GameManager.isPause == false && 
				   hit.transform.name != "BtnPause" && hit.transform.name != "BtnSound") {
					AudioManager.isShoot = true;
					boom.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x,
					                                       Camera.main.ScreenToWorldPoint (Input.mousePosition).y,
					                                       -8.0f);			
					dt = 0.0f;
				}
			}
		}	
	}
}
