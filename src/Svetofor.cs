/*
 * Each frame, shows one of three lights according to GameManager.lives: green for 3 or more,
 * orange for 2, red for 1.
 */
using UnityEngine;

public class Svetofor : MonoBehaviour {

	public GameObject green;
	public GameObject orange;
	public GameObject red;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.lives >= 3) {
			green.SetActive(true);
			orange.SetActive(false);
			red.SetActive(false);
		} else if (GameManager.lives == 2) {
			green.SetActive(false);
			orange.SetActive(true);
			red.SetActive(false); 
		} else if (GameManager.lives == 1) {
			green.SetActive(false);
			orange.SetActive(false);
			red.SetActive(true);
		}
	}
}
