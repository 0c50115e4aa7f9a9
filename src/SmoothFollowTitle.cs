using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow C#")]

public class SmoothFollowTitle : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
    private float[] zPosition = {  0.0f,                 // Antalya City
								  1.2f,					// Antalya Beach
								  2.6f,    				// Antalya Port
								  0.3f,    				// Berlin
								  22.0f,                // Madrid
								  -205f,                // Moscow
								  203.5f,               // Prag
								  -15.0f,               // Roma
								  90.7f,                // Sidney
								  -41.2f,               // Toronto
								  48.5f,                // Vancouver
								  1.2f,                 // Wuhan
								  -1.45f};              // Beijing
	

	private LevelManager levelManager;
	private GeneralScript generalScript;

    private float tempPosition;
	private Transform finish;
	
	void Start () {
		
		// Target is looked up after one second, giving the car named "MainCar" time to be spawned.
		Invoke("takeTarget", 1f);
		
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();

    }
	
	void OnEnable () {
		// Re-enabling repeats the delayed lookup, so a replaced car is picked up again.
		Invoke("takeTarget", 1f);
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
    }
	
	
	
	void takeTarget () {
		target = GameObject.Find("MainCar").transform;
	}
	
	
	void LateUpdate () {
		if (!target)
			return;
		
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
	
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle , rotationDamping * Time.deltaTime);
	
		// Damp the height			
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, -35, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = new Vector3(target.position.x + 3 , target.position.y, target.position.z);
		// Offset is fixed at -35 degrees of yaw, 3 units right of the target, for a side-on title
		// view.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
 
		// Rotation is set directly instead of LookAt, so the title framing stays constant.
		transform.rotation = Quaternion.Euler(8f, -25f, 0f);
		Ray ray = new Ray();
		ray.origin = target.position;
		ray.direction = (new Vector3(transform.position.x - 1.5f, transform.position.y, transform.position.z) - target.position);
		float distanc = Vector3.Distance(target.position, transform.position);

		Debug.DrawLine(ray.origin, new Vector3(transform.position.x - 1f, transform.position.y, transform.position.z), Color.blue);

		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, distanc, 1))
		{
		}
	}
}
