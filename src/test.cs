/*
 * Moves this object down by lowering its local y by 0.01 each time offset_road runs while play is
 * running, and jumps back to 1 after passing -1. On a jump during wave 6, 12 or 19, it switches to
 * tex0, tex1 or tex2, once each, and shows Mostik. Mostik is hidden again once y falls below
 * -0.96.
 */
using UnityEngine;
using System.Collections;

public class test : MonoBehaviour {

	public Vector3 vec;
	public Texture2D tex0;
	public Texture2D tex1;
	public Texture2D tex2;
	public float dy = 1.0f;
	public GameObject Mostik;
	/// <summary>
	/// once, once1 and once2 make each texture change happen at most once per instance.
	/// </summary>
	public bool flag = true;
	public bool once = true;
	public bool once1 = true;
	public bool once2 = true;
	public bool most = true;
	
	IEnumerable Update () {

		if(!GameManager.isPause) {
			StartCoroutine("offset_road");
		}
		return null;
	}
	
	IEnumerator offset_road () {
		// The position is applied before the decrement, so the object runs one step behind vec.
		transform.localPosition = vec;
		vec.y-= .01f;
		if (vec.y < -1) {
			vec.y = 1;
			if (GameManager.current_wave == 6 && once == true) {
				once = false;
				transform.renderer.material.mainTexture = tex0;


				// With flag true, most is set and then cleared at once. Mostik then stays visible
				// for about 196 steps, until y drops from 1 to below -0.96.
				most = true;
				if (most && flag) {
					Mostik.SetActive (true);
					most = false;
				}
			}
			if (GameManager.current_wave == 12 && once1 == true) {
				once1 = false;
				transform.renderer.material.mainTexture = tex1;

				most = true;
				if (most && flag) {
					Mostik.SetActive (true);
					most = false;
				}
			}
			if (GameManager.current_wave == 19 && once2 == true) {
				once2 = false;
				transform.renderer.material.mainTexture = tex2;

				most = true;
				if (most && flag) {
					Mostik.SetActive (true);
					most = false;
				}
			}
		}
		if (!most && vec.y < -0.96f) {
			Mostik.SetActive (false);
		}


		yield return new WaitForSeconds(0.08f);
	}

	void setMost() {
		if(most)
			Mostik.SetActive (true);
		// Hides Mostik near the bottom of the cycle while the first or second texture change has
		// not happened yet.
		if (once || once1) {
			if ( vec.y < -0.99)
				Mostik.SetActive( false);
		}
	}
}
