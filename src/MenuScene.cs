/*
 * Runs the main menu. Start records the scene and shows the saved record. Update moves the loading
 * bar and turns Escape into the "exit" state. Clicks on buttons change the state, toggle sound
 * with a save, quit, or start tick. For "exit", "guide" or "credits" it shows that one panel and
 * hides the other two; "menu" hides all three. tick sets loading so load() slides the red bar,
 * then loads the Game level half a second later.
 */
using UnityEngine;
using System.Collections;

public class MenuScene : MonoBehaviour {

	/// <summary>
	/// state picks the visible panel. A value outside the four switch cases leaves the panels as
	/// they are.
	/// </summary>
	private string state = "menu";
	public GameObject btn_sound;

	public GameObject btn_guide;
	public GameObject btn_play;
	public GameObject btn_credits;

	public GameObject guide_panel;
	public GameObject btn_guide_ok;

	public GameObject credits_panel;
	public GameObject btn_credits_ok;
	
	public GameObject exit_panel;
	public GameObject btn_exit_ok;
	public GameObject btn_exit_no;

	public GameObject loading_panel;
	public GameObject red;
	private int count_load = 0;
	private bool loading = false;
	private float dt = 0.0f;

	public TextMesh score;
	
	void Start () {

		GameManager.current_scene = "Menu";
		score.text = GameManager.record.ToString ();
		count_load = 0;
		loading = false;
	}

	void load () {
		if(loading) {
			dt += Time.deltaTime;
			// Same stepping as the game scene: ten moves of 68 units at 0.06 s intervals.
			if(dt > 0.06) {
				if(count_load <= 8) {
					count_load++;
				} else {
					loading = false;
				}
				red.transform.position += new Vector3 (68,	0, 0);
				dt = 0.0f;
			}
		}
	}
	
	IEnumerable Update () {
		
		load ();
		// GetKey is true on every call while the key is held. Holding Escape sets "exit" again
		// each time, so the exit panel's no button only closes it for the current call.
		if (Input.GetKey (KeyCode.Escape)) {
			state = "exit";
		}
		if (Input.GetMouseButtonUp (0)) {
			
			RaycastHit hit;
			Ray mouseClick = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (mouseClick, out hit, 25.0f)) {
				
				if (hit.transform == btn_sound.transform) {

					// The sound setting is saved right away so it is kept across launches.
					GameManager.soundEnabled = !GameManager.soundEnabled;		
					AudioManager.isClick = true;					

					SaveLoad.BinarySave();

				} else if (hit.transform == btn_play.transform) {

					AudioManager.isClick = true;
					loading_panel.SetActive (true);
					StartCoroutine("tick");

				} else if (hit.transform == btn_guide.transform) {

					state = "guide";
					AudioManager.isClick = true;


				} else if(hit.transform == btn_guide_ok.transform) {
					
					state = "menu";
					AudioManager.isClick = true;


				} else if(hit.transform == btn_credits.transform) {

					state = "credits";
					AudioManager.isClick = true;


				} else if(hit.transform == btn_credits_ok.transform) {

					state = "menu";				
					AudioManager.isClick = true;

				} else if (hit.transform == btn_exit_ok.transform) {

					AudioManager.isClick = true;
					Application.Quit ();
				} else if(hit.transform == btn_exit_no.transform) {

					state = "menu";
					AudioManager.isClick = true;
				}
			}
		}
		

		// Panels are set on every call, not only when state changes, so state alone decides what
		// is visible.
		switch (state) {

		case "menu":
			credits_panel.SetActive(false);
			guide_panel.SetActive(false);
			exit_panel.SetActive(false);
			break;

		case "exit":
			credits_panel.SetActive(false);
			guide_panel.SetActive(false);
			exit_panel.SetActive(true);
			break;

		case "guide":
			credits_panel.SetActive(false);
			exit_panel.SetActive(false);
			guide_panel.SetActive(true);
			break;

		case "credits":
			exit_panel.SetActive(false);
			guide_panel.SetActive(false);	
			credits_panel.SetActive(true);
			break;
		}

		return null;
	}

	IEnumerator tick() {
		
		loading = true;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Game");
	}
}
