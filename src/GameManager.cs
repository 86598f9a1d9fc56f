using UnityEngine;

/// <summary>
/// The state that the scripts share across scenes.
/// </summary>
public static class GameManager {

	public static string current_scene;
	public static bool isPause;
	public static bool soundEnabled = true;

	public static int scores;
	public static int time;
	public static int lives = 3;
	public static int current_wave;
	public static int count_zombie;
	public static int kills;
	public static int tap_count_ok;
	public static int tap_count_no;
	public static int accuracy;
	public static int record;
	public static int current_platform;

	// Factors that Incubator applies to the spawn interval, the speed and the rate.
	public static float kTime = 1.0f;
	public static float kSpeed = 1.0f;
	public static int kRate = 1;

	/// <summary>
	/// 1 for the web players (no file work), 2 for desktop players and the editor, 3 for iPhone,
	/// 4 for Android.
	/// </summary>
	public static int GetPlatform () {
		switch (Application.platform) {
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer:
			return 1;
		case RuntimePlatform.IPhonePlayer:
			return 3;
		case RuntimePlatform.Android:
			return 4;
		default:
			return 2;
		}
	}
}
