using UnityEngine;

/// <summary>
/// Turns this object on once it is below y 900.
/// </summary>
public class Most : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.position.y < 900) {
			// Update does not run on an inactive object, so this only acts while it is already
			// active.
			gameObject.SetActive(true); 
		}
	}
}
