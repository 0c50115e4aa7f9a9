//##
//
//		Class : CameraRotate
//
//	Detine calculele pentru rotirea camerei
//
//
//##

using UnityEngine;

/// <summary>
/// Orbits the camera around Plat from mouse or touch drags, keeps spinning with decay after
/// release, and clamps the pitch every frame.
/// </summary>
public class CameraRotate : MonoBehaviour {

	
	Vector3 newRot = Vector3.zero;
	Vector3 limitRotation;
	
	Transform theCamera;
	
	float initialCameraZ, 
		  initialCameraX;
	Vector3 cameraZ;
	
	bool wasPlaying;

	GameObject platforma;
	
	GeneralScript generalScript;
	
	void Start () {
	
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		
		Invoke("initializare",1);
		
	}
	
	/// <summary>
	/// CameraAnimationUpgrade turns this component off and on, so Plat is looked up again one
	/// second after each enable; until then platforma is null and no orbit is applied.
	/// </summary>
	void OnEnable(){
		Invoke("initializare",1);
	}
	
	void initializare(){
		platforma = GameObject.Find("Plat");
	}
	
	void Update () {
		
		//ROTATION
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				newRot = Vector3.zero;
			}
		}
		if (Input.GetMouseButton (0)){
			if(GeneralScript.isPc){
				newRot = new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"));
			}else if(Input.GetTouch (0).phase == TouchPhase.Moved){
				newRot = new Vector3(-Input.GetTouch(0).deltaPosition.y * 0.01f, Input.GetTouch(0).deltaPosition.x * 0.1f);
			}
		}
		else {
			// With no button held, the last drag keeps spinning and loses 1 percent of its speed
			// per frame.
			newRot *= 0.99f;
		}
		
		if(platforma != null){
			transform.RotateAround (platforma.transform.position, Vector3.up, newRot.y);
		}
		
		limitRotation = transform.eulerAngles;
        limitRotation.z = 0;
		
		// eulerAngles.x lies in 0 to 360: a pitch above 150 becomes 0, and one between 10 and 150
		// becomes 10. For example, 45 becomes 10 and 350 becomes 0.
		if(transform.eulerAngles.x < 0 || transform.eulerAngles.x > 150)
        {
            limitRotation.x = 0f;
        }
		
		if(transform.eulerAngles.x > 10){
			if(transform.eulerAngles.x < 150){
				limitRotation.x = 10f;
			}
		}
		
		transform.eulerAngles = limitRotation;
	}
	
}
