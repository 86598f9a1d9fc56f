/*
 * Spawns zombies on a timer. When the collected time passes the current wave's spawn interval
 * times GameManager.kTime, and play is not paused, it clones the scene object named by
 * WaveManager.getZombieID. The clone is put under "Incubator", has Zombie.Start run again, and
 * gets speed, rate and vitality from FormManager scaled by GameManager factors.
 */
using UnityEngine;

public class Incubator : MonoBehaviour {

	public Transform Zombie1;
	public GameObject temp;
	private float dt;

	void Start () {
		
	}

	void Update () {

		dt += Time.deltaTime;
		// dt keeps growing while paused, so a zombie can spawn on the first frame after resuming.
		if(dt > WaveManager.getTimeCreate() * GameManager.kTime && GameManager.isPause != true){

			temp = (GameObject) Instantiate (GameObject.Find(WaveManager.getZombieID()), 
			                                 transform.position, transform.rotation);
			temp.transform.parent = GameObject.Find ("Incubator").transform;
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Start is called directly so the clone gets a new random x and its first texture
			// before its fields are set.
			temp.GetComponent<Zombie>().Start();
			temp.GetComponent<Zombie>().isDie = false;
			temp.GetComponent<Zombie>().speed = Random.Range(
				FormManager.getMinSpeed()*GameManager.kSpeed, 
				FormManager.getMaxSpeed()*GameManager.kSpeed);
			temp.GetComponent<Zombie>().rate = FormManager.getRating()*GameManager.kRate;
			temp.GetComponent<Zombie>().vitality = FormManager.getVitality();
			dt = 0;
		}
	}
}
