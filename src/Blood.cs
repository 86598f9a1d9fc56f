using UnityEngine;

/// <summary>
/// Shows the blood splash for 0.5 s each time a life is lost.
/// </summary>
public class Blood : MonoBehaviour {

	public static int temp_lives;
	public GameObject blood;
	private float dt = 1.0f;

	void Start () {
		temp_lives = 3;
		blood.SetActive (false);
	}

	void Update () {

		dt += Time.deltaTime;
		if (GameManager.lives < temp_lives) {
			temp_lives = GameManager.lives;
			dt = 0.0f;
		}
		blood.SetActive (dt < 0.5f);
	}
}
