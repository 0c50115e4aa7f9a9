//##
//
//		Class : CameraAnimationUpgrade
//
//		Controleaza animatiile camerei de la upgrade
//
//##

using UnityEngine;
using System.Collections;

/// <summary>
/// Swings the camera home around Plat, then runs a coroutine chain that moves it to a part view,
/// swaps the shown parts through EnableDisableParts and ButtonsManager.SetUpgrades, and returns it
/// home. CameraRotate is off for the whole chain, so drag input cannot fight the animation.
/// </summary>
public class CameraAnimationUpgrade : MonoBehaviour {
	
	GameObject platforma;
	ButtonsManager buttonsManager;
	
	GameObject leftSide;
	GameObject rightSide;
	
	/// <summary>
	/// True from setCameraDefaultRotation until a setCameraOut coroutine ends. A componenta other
	/// than "Motor", "Caroserie" or "Roata" starts no chain, so in that case it stays true and
	/// CameraRotate stays off.
	/// </summary>
	public bool cameraInAnimation;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Both lookups must succeed first, because rotateCameraToDefault dereferences platforma and
	/// every return coroutine dereferences buttonsManager.
	/// </summary>
	public void setCameraDefaultRotation(string componenta){
		platforma = GameObject.Find("Plat");
		cameraInAnimation = true;
		
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		
		StartCoroutine(rotateCameraToDefault(componenta));
	}
	
	IEnumerator rotateCameraToDefault(string metoda){
		//disable rotation script
		transform.GetComponent<CameraRotate>().enabled = false;
		
		// Starting values that let the first loop check pass: 0 for the increasing loop and 360
		// for the decreasing one.
		float tempOldRotation = 0;
		float tempOldRotation1 = 360;	
		
		// Above 180 the camera turns forward until the yaw wraps past 360 to a small value;
		// otherwise it turns backward until the yaw wraps from near 0 to near 360. Each loop ends
		// on the first frame whose yaw did not move further.
		if(transform.eulerAngles.y > 180){
			while(transform.eulerAngles.y > tempOldRotation){
				tempOldRotation = transform.eulerAngles.y;
				// Steps are whole degrees: at 60 fps, 200 * 0.0167 = 3.33 rounds to 3. A step that
				// rounds to 0 leaves the yaw unchanged and so also ends the loop.
				transform.RotateAround (platforma.transform.position, Vector3.up, Mathf.Round(200 * Time.deltaTime));
				yield return null;
			}	
		}else{
			while(transform.eulerAngles.y < tempOldRotation1){
				tempOldRotation1 = transform.eulerAngles.y;
				transform.RotateAround (platforma.transform.position, -Vector3.up,Mathf.Round(200 * Time.deltaTime));
				yield return null;
			}	
		}
		// The loop overshoots zero by up to one step, so the home pose is snapped here.
		transform.position = new Vector3(0,2.5f,0);
		transform.eulerAngles = new Vector3(10,0,0);
		
		if(metoda == "Motor"){
			StartCoroutine(setCameraToPartsEngine());
		}
		if(metoda == "Caroserie"){
			StartCoroutine(setCameraToPartsBodykit());
		}
		if(metoda == "Roata"){
			StartCoroutine(setCameraToPartsWheel());
		}
	}
	
	/// <summary>
	/// Pitches from the home value of 10 to 35 while moving to (1, 5, 4.5), then chains into
	/// setCameraOutPartsEngine.
	/// </summary>
	IEnumerator setCameraToPartsEngine(){
		
		float currentRotationAngle = transform.eulerAngles.x;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		// Each frame covers a fraction t of the remaining way. Because t grows by half the frame
		// time, the move takes about two seconds, and it ends exactly on target because Lerp and
		// LerpAngle clamp t at 1.
		while(t < 1){
			t += Time.deltaTime/2;
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,35, t);
			transform.localRotation = Quaternion.Euler(currentRotationAngle,0,0);
			
			transform.position = Vector3.Lerp(transform.position, new Vector3(1,5,4.5f), t);
			yield return null;
		}
		
		StartCoroutine(setCameraOutPartsEngine());
		
	}
	
	/// <summary>
	/// Swaps the parts and refreshes the upgrade buttons while the camera is still at the part
	/// view, then eases back to pitch 10 at (0, 2.5, 0).
	/// </summary>
	IEnumerator setCameraOutPartsEngine(){
		GameObject.Find("MainCar").GetComponent<EnableDisableParts>().EnableDisable();
		buttonsManager.SetUpgrades();
		
		float currentRotationAngle = transform.eulerAngles.x;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,10, t);
			transform.localRotation = Quaternion.Euler(currentRotationAngle,0,0);
			transform.position = Vector3.Lerp(transform.position, new Vector3(0,2.5f,0), t);
			yield return null;
		}
		// Only the setCameraOut coroutines clear cameraInAnimation and turn CameraRotate back on,
		// after this snap and a short pause.
		transform.position = new Vector3(0,2.5f,0);
		transform.eulerAngles = new Vector3(10,0,0);
		yield return new WaitForSeconds(0.3f);
		cameraInAnimation = false;
		//enable rotation script
		transform.GetComponent<CameraRotate>().enabled = true;
	}
	
	/// <summary>
	/// Yaws to -40 at (1.7, 1.5, 2.5) with the pitch held at 10.
	/// </summary>
	IEnumerator setCameraToPartsWheel(){
		
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(1.7f,1.5f,2.5f), t);
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,-40, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		
		StartCoroutine(setCameraOutPartsWheel());
		
	}
	
	IEnumerator setCameraOutPartsWheel(){
		GameObject.Find("MainCar").GetComponent<EnableDisableParts>().EnableDisable();
		buttonsManager.SetUpgrades();
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0,2.5f,0), t);
			
			// A target of 360 is the same heading as 0. LerpAngle takes the shorter way, so from
			// -40 (read back as 320) the camera turns 40 degrees, not 320.
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,360, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		transform.position = new Vector3(0,2.5f,0);
		transform.eulerAngles = new Vector3(10,0,0);
		yield return new WaitForSeconds(0.3f);
		cameraInAnimation = false;
		//enable rotation script
		transform.GetComponent<CameraRotate>().enabled = true;
	}
	
	/// <summary>
	/// Same pattern as the wheel view, aiming at (-3.5, 2.7, 2.5) with a yaw of 30.
	/// </summary>
	IEnumerator setCameraToPartsBodykit(){
		
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);

		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(-3.5f,2.7f,2.5f), t);
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,30, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		
		StartCoroutine(setCameraOutPartsBodykit());
		
	}
	
	IEnumerator setCameraOutPartsBodykit(){
		GameObject.Find("MainCar").GetComponent<EnableDisableParts>().EnableDisable();
		buttonsManager.SetUpgrades();
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0,2.5f,0), t);
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,360, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		transform.position = new Vector3(0,2.5f,0);
		transform.eulerAngles = new Vector3(10,0,0);
		yield return new WaitForSeconds(0.3f);
		cameraInAnimation = false;
		//enable rotation script
		transform.GetComponent<CameraRotate>().enabled = true;
	}
	
	/// <summary>
	/// Same pattern, aiming at (5, 2.7, 2.5) with a yaw of -45.
	/// </summary>
	IEnumerator setCameraToPartsFuel(){
		
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(5f,2.7f,2.5f), t);
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,-45, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		
		StartCoroutine(setCameraOutPartsFuel());
		
	}
	
	IEnumerator setCameraOutPartsFuel(){
		buttonsManager.SetUpgrades();
		float currentRotationAngle = transform.eulerAngles.y;
		
		float t = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		while(t < 1){
			t += Time.deltaTime/2;
			transform.position = Vector3.Lerp(transform.position, new Vector3(0,2.5f,0), t);
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,360, t);
			transform.localRotation = Quaternion.Euler(10,currentRotationAngle,0);
			yield return null;
		}
		transform.position = new Vector3(0,2.5f,0);
		transform.eulerAngles = new Vector3(10,0,0);
		yield return new WaitForSeconds(0.3f);
		cameraInAnimation = false;
		//enable rotation script
		transform.GetComponent<CameraRotate>().enabled = true;
	}
}
