/// <summary>
/// The zombie form that WaveManager picks, 1 to 8 as the objects Zombie1 to Zombie8, and its values:
/// speeds in world units per 0.1 s step, the score rate and the taps a kill takes.
/// </summary>
public static class FormManager {

	private static int id = 1;

	private static float[] min_speed = new float[] {4, 5, 6, 3, 7, 4, 8, 5};
	private static float[] max_speed = new float[] {6, 7, 8, 5, 9, 6, 10, 7};
	private static int[] rating = new int[] {10, 12, 14, 20, 16, 24, 18, 40};
	private static int[] vitality = new int[] {1, 1, 1, 2, 1, 2, 1, 3};

	public static void setID (int value) {
		id = value;
	}

	public static int getID () {
		return id;
	}

	public static float getMinSpeed () {
		return min_speed [id - 1];
	}

	public static float getMaxSpeed () {
		return max_speed [id - 1];
	}

	public static int getRating () {
		return rating [id - 1];
	}

	public static int getVitality () {
		return vitality [id - 1];
	}
}
