/*
 * Turns each tree to a random whole-degree yaw from 0 to 359, keeping a fixed 270-degree x tilt.
 */
using UnityEngine;

public class TreeRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float angle = Random.Range(0,360);
		transform.localEulerAngles = new Vector3(270,angle,0);
	}
}
