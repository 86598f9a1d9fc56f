/*
 * Holds the wave tables and moves GameManager.current_wave forward. getZombieID picks a random
 * zombie type from the current wave's row of lvl, stores it through FormManager.setID, and returns
 * the object name "Zombie" plus that ID. getTimeCreate returns the current wave's spawn interval
 * in seconds. Both can move to the next wave and clear count_zombie.
 */
using UnityEngine;

public static class WaveManager {
	
	/// <summary>
	/// getZombieID reads this at current_wave + 1. Its large last entry keeps current_wave at 20,
	/// which is the last row of lvl and the last interval.
	/// </summary>
	public static int[] waves = new int[] {20, 20, 20, 20, 20, 20, 20, 20,
		20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 10000000};

	public static int[,] lvl = new int[,] { 
		{1, 1, 1, 1, 1, 1, 1, 1 },
		{1, 2, 1, 2, 1, 2, 1, 2 },
		{1, 2, 3, 1, 2, 3, 2, 3 },
		{4, 4, 4, 4, 4, 4, 4, 4 },
		{1, 2, 4, 1, 2, 4, 2, 4 },
		{1, 2, 3, 4, 1, 2, 3, 4 },
		{3, 5, 3, 5, 3, 5, 3, 5 },
		{3, 4, 5, 3, 4, 5, 4, 5 },
		{1, 2, 3, 4, 5, 3, 4, 5 },
		{4, 4, 4, 4, 4, 4, 4, 4 },
		{4, 6, 4, 6, 4, 6, 4, 6 },
		{3, 4, 5, 6, 3, 4, 5, 6 },
		{5, 5, 5, 5, 5, 5, 5, 5 },
		{1, 2, 3, 4, 5, 6, 5, 6 },
		{7, 7, 7, 7, 7, 7, 7, 7 },
		{4, 7, 4, 7, 4, 7, 4, 7 },
		{4, 6, 7, 4, 6, 7, 6, 7 },
		{1, 2, 3, 4, 5, 6, 7, 7 },
		{8, 8, 8, 8, 8, 8, 8, 8 },
		{4, 7, 8, 4, 7, 8, 7, 8 },
		{1, 2, 3, 4, 5, 6, 7, 8 }
	};


	public static float[] time_create_zombie = new float [] {
		2.3f, 1.0f, 0.9f, 1.0f, 1.0f, 0.7f, 1.0f, 1.0f, 0.7f, 1.0f, 
		0.8f, 0.8f, 0.7f, 0.8f, 1.0f, 0.8f, 0.6f, 0.6f, 0.7f, 0.6f, 0.5f
	};

	public static string getZombieID () {
		
		// On wave 0 the threshold is waves[1] = 20, so once a wave has 21 kills the next spawn
		// moves to the next wave.
		if(GameManager.count_zombie > waves[GameManager.current_wave + 1]) {
			GameManager.current_wave++;
			GameManager.count_zombie = 0;
		}
			
		// The column index is an integer from 0 to 7, so a type that appears more often in a row
		// is drawn more often. For example, row {1,2,1,2,...} gives types 1 and 2 half the time
		// each.
		FormManager.setID (lvl[GameManager.current_wave, Random.Range (0, 8)]);

		return "Zombie" + FormManager.getID();
	}

	public static float getTimeCreate () {

		if(GameManager.count_zombie > waves[GameManager.current_wave] *GameManager.count_zombie) {
			GameManager.current_wave++;
			GameManager.count_zombie = 0;
		}
		// Returns the interval for the current wave, for example 2.3 s on wave 0; Incubator
		// multiplies it by GameManager.kTime.
		return time_create_zombie [GameManager.current_wave];		
	}
}
