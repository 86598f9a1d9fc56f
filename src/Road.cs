/*
 * Scrolls the road texture vertically while play is running. offset_road sets the main texture
 * offset to Time.time times scrollSpeed as soon as it starts, then waits 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class Road : MonoBehaviour {

	public float scrollSpeed = 0.6f;
	IEnumerable Update () {
		
		if(!GameManager.isPause) {
			StartCoroutine("offset_road");			
		}
		return null;
	}
	
	IEnumerator offset_road() {

		// The offset comes from total time. At 10 s with speed 0.6 it is 6.0, so after a pause the
		// road jumps ahead by the paused time.
		float offset = Time.time * scrollSpeed;
		Debug.Log ("Offset = " + offset.ToString());
		renderer.material.SetTextureOffset("_MainTex", new Vector2 (0.0f, offset));
		yield return new WaitForSeconds(0.1f);
	}
}
