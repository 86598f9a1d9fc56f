/*
 * Plays a splash sequence of textures. Start records the scene, finds the platform, loads saved
 * data and shows the first texture. Update then shows the next texture every period seconds of
 * level time, and after the last one loads next_level_name.
 */
using UnityEngine;

public class LogoChanger : MonoBehaviour {

	public Texture2D[] logotip;
	private int count;
	private int temp_period;

	public string next_level_name = "menu";
	public int period = 3;

	// Use this for initialization
	void Start () {
		GameManager.current_scene = "Logo";
		GameManager.current_platform = GameManager.GetPlatform ();
		SaveLoad.BinaryLoad ();
		temp_period = period;
		renderer.material.mainTexture = logotip [count++];
	}
	
	// Update is called once per frame
	void Update () {

		// period works as a moving deadline. With period 3 and three textures, the switches come
		// after 3 s and 6 s and the level loads after 9 s.
		if(Time.timeSinceLevelLoad > period && count < logotip.Length) {
			renderer.material.mainTexture = logotip[count];
			count++;
			period += temp_period;
		} else if(count >= logotip.Length && Time.timeSinceLevelLoad > period) {
			renderer.material.mainTexture = logotip[count -= 1];
			Application.LoadLevel(next_level_name);
		}
	}
}
