/*
 * Only stores two speed values set in the inspector; Start does nothing.
 */
using UnityEngine;

public class BrakePoint : MonoBehaviour {

	public int speedCar;
	public int speedBot;
	
	
	void Start () {		
		
	}
}
