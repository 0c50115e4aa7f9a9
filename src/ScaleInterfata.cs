/*
 * Scales the interface to the screen's aspect once at start: 1920x1080 gives 1.778 × 0.5625 = 1.0,
 * so scale (1.01, 1, 1).
 */
using UnityEngine;

public class ScaleInterfata : MonoBehaviour {

	GameObject interfata;


	void Start () {
		float aspect = (float) Screen.width / (float) Screen.height;
		float cat = 0.5625f;
		float finalScale = aspect * cat;
		transform.localScale = new Vector3( finalScale + 0.01f, finalScale , 1 );
		
	}
	
	void Update () {

	}
}
