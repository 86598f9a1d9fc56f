using UnityEngine;

/// <summary>
/// Plays the clip of each flag that the scripts set, once, while sound is on; the flags are cleared
/// either way.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static bool isClick;
	public static bool isShoot;
	public static bool isMedKit;
	public static bool isHitCar;

	public AudioClip click;
	public AudioClip shoot;
	public AudioClip medkit;
	public AudioClip hit_car;

	void Update () {

		if (GameManager.soundEnabled) {
			if (isClick) audio.PlayOneShot (click);
			if (isShoot) audio.PlayOneShot (shoot);
			if (isMedKit) audio.PlayOneShot (medkit);
			if (isHitCar) audio.PlayOneShot (hit_car);
		}
		isClick = false;
		isShoot = false;
		isMedKit = false;
		isHitCar = false;
	}
}
