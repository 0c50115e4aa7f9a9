/*
 * At start, finds the MainCar controller and sets the ConstantForce on this object to 0.5 along
 * world x.
 */
using UnityEngine;

public class SmokeSimulation : MonoBehaviour {

	CarController car;
	ParticleSystem smoke;

	void Start () { 

		car = GameObject.Find("MainCar").GetComponent<CarController>();
		smoke = GetComponent<ParticleSystem>();
		
		smoke.constantForce.force = new Vector3(0.5f,0,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
