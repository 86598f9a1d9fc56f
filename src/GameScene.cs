/*
 * Runs the game scene's interface and end-of-run handling. Start resets the shared GameManager
 * counters to a fresh, paused run. Update moves the loading bar, ends the run when lives fall
 * below one, and copies the score into a text mesh. It also handles left-click releases by
 * raycasting against the panel buttons. Buttons change GameManager.isPause and panel visibility,
 * save through SaveLoad, and either reload this level or start tick. tick sets loading so load()
 * slides the red bar, then loads the Menu level half a second later.
 */
using UnityEngine;
using System.Collections;

public class GameScene : MonoBehaviour {

	public GameObject ready_panel;
	public GameObject btn_ready_ok;
	public GameObject btn_ready_no;

	public GameObject btn_pause;
	public GameObject pause_panel;
	public GameObject btn_pause_resume;
	public GameObject btn_pause_exit;
	public GameObject btn_pause_reset;

	public GameObject lose_panel;
	public GameObject btn_lose_no;
	public GameObject btn_lose_yes;

	public GameObject btn_sound;

	public GameObject loading_panel;
	public GameObject red;
	/// <summary>
	/// Loading-bar state: tick sets loading, dt collects frame time between bar steps, and
	/// count_load counts the steps taken.
	/// </summary>
	private int count_load = 0;
	private bool loading = false;
	private float dt = 0.0f;

	public TextMesh record;

	void Start () {

		GameManager.current_scene = "Game";
		// The run starts paused, and only the ready panel's OK button clears the pause.
		GameManager.isPause = true;
		GameManager.scores = 0;
		GameManager.time = 3;
		GameManager.lives = 3;
		GameManager.current_wave = 0;
		GameManager.count_zombie = 0;
		GameManager.kills = 0;
		GameManager.tap_count_ok = 0;
		GameManager.tap_count_no = 0;
		GameManager.accuracy = 0;
		count_load = 0;
		loading = false;
	}

	IEnumerator tick() {

		loading = true;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Menu");
	}

	void load () {
		if(loading) {
			dt += Time.deltaTime;
			// The red bar moves 68 units right every 0.06 s. count_load climbs 1 to 9 and loading
			// clears on the tenth step, which still moves the bar, so it moves ten times, 680
			// units in all.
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
		
		if(GameManager.lives < 1) {
			
			GameManager.isPause = true;
			
			// The record is raised and saved only when the score beats it. This block runs on
			// every Update while lives stay below one, so the check fails after the first save.
			if(GameManager.record < GameManager.scores) {
				GameManager.record = GameManager.scores;
				SaveLoad.BinarySave();
			}
						
			lose_panel.SetActive (true);
			// Accuracy is an integer percent. For example, 7 zombie hits and 3 road misses give
			// 7*100/10 = 70. With no taps at all, the zero check avoids dividing by zero.
			if(GameManager.tap_count_ok + GameManager.tap_count_no != 0)	
				GameManager.accuracy = GameManager.tap_count_ok * 100 / (GameManager.tap_count_ok + GameManager.tap_count_no);
			else
				GameManager.accuracy = 0;
		}
		
		record.text = GameManager.scores.ToString ();

		// Escape opens the pause panel only while play is running, so repeated presses do nothing
		// more.
		if (Input.GetKey (KeyCode.Escape) && GameManager.isPause == false) {
			GameManager.isPause = true;
			pause_panel.SetActive (true);
		}
		
		if (Input.GetMouseButtonUp (0)) {
			
			RaycastHit hit;
			Ray mouseClick = Camera.main.ScreenPointToRay (Input.mousePosition);
				
			if (Physics.Raycast (mouseClick, out hit, 25.0f)) {

				// Only the first transform in this chain that matches the hit is acted on per
				// click.
				if (hit.transform == btn_ready_ok.transform) {

					AudioManager.isClick = true;
					GameManager.isPause = false;
					ready_panel.SetActive (false);

				} else if (hit.transform == btn_ready_no.transform) {

					AudioManager.isClick = true;
					loading_panel.SetActive (true);
					StartCoroutine ("tick");

					
				} else if (hit.transform == btn_pause.transform) {

					AudioManager.isClick = true;
					GameManager.isPause = true;					
					pause_panel.SetActive (true);


				} else if (hit.transform == btn_pause_resume.transform) {

					AudioManager.isClick = true;
					GameManager.isPause = false;
					pause_panel.SetActive (false);


				} else if (hit.transform == btn_pause_exit.transform) {

					AudioManager.isClick = true;
					SaveLoad.BinarySave();
					loading_panel.SetActive (true);
					StartCoroutine ("tick");

				} else if (hit.transform == btn_pause_reset.transform) {

					AudioManager.isClick = true;
					Application.LoadLevel ("Game");

				} else if (hit.transform == btn_lose_yes.transform) {

					AudioManager.isClick = true;
					// Lives are put back to 3 before saving, so the lose check above stops firing
					// for the reloaded run.
					GameManager.lives = 3;
					SaveLoad.BinarySave();	
					Application.LoadLevel ("Game");

				} else if (hit.transform == btn_lose_no.transform) {

					AudioManager.isClick = true;
					GameManager.lives = 3;
					SaveLoad.BinarySave();	
					loading_panel.SetActive (true);
					StartCoroutine ("tick");

				} else if (hit.transform == btn_sound.transform) {

					AudioManager.isClick = true;
					GameManager.soundEnabled = !GameManager.soundEnabled;


				} else if (hit.transform.name == "road") {
					GameManager.tap_count_no++;
					Debug.Log (GameManager.tap_count_no.ToString ());					
				}
			}
		}

		return null;
	}
}
