/*
 * Sets up the garage view. It places and tilts the camera found as Main CameraAll, hands the Main
 * Camera object to ButtonsManager, and copies GeneralScript's coin total into the CoinsTotal label
 * every frame.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour {

	Transform camera;
	GameObject platforma;
	GameObject car;
	float currentRotationAngle;
	bool swipeRight;
	bool swipeLeft;
	
	GeneralScript generalScript;
	GameObject coinsText;
	ButtonsManager buttonsManager;
	void Start () {
		camera = GameObject.Find ("Main CameraAll").transform;
		camera.position = new Vector3(0f, 2.5f, 0f);
		camera.eulerAngles = new Vector3(10f, 0, 0);
		platforma = GameObject.Find ("Plat");
		car = GameObject.Find ("MainCar");
		
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		coinsText = GameObject.Find("CoinsTotal");
		
		coinsText.GetComponent<TextMesh>().text = generalScript.totalCoinsForSpent.ToString();
	
		buttonsManager.setCamera(GameObject.Find("Main Camera"));
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The label is rewritten every frame, so coin changes made elsewhere show up without an
		// explicit refresh call.
		coinsText.GetComponent<TextMesh>().text = generalScript.totalCoinsForSpent.ToString();
	}
}
