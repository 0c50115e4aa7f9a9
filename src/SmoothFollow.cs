using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow C#")]

public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance;
	public float height;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
    /// <summary>
    /// Per-city values indexed in the order of the trailing comments; this class never reads them.
    /// </summary>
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

		if (Application.loadedLevelName == "Level1")
		{
		}
		
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();

    }
	
	void LateUpdate () {
		// Nothing to follow until a target is assigned.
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
		var currentRotation = Quaternion.Euler (15, 20, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
 
		// Always look at the target
		Ray ray = new Ray();
		ray.origin = target.position;
		// Ray aims just left of the camera so the wall check runs slightly off the direct line.
		ray.direction = (new Vector3(transform.position.x - 1.5f, transform.position.y, transform.position.z) - target.position);
		float distanc = Vector3.Distance(target.position, transform.position);

		Debug.DrawLine(ray.origin, new Vector3(transform.position.x - 1f, transform.position.y, transform.position.z), Color.blue);

		RaycastHit hit;
		// Layer mask 1 tests only the Default layer; a hit pulls the camera in to the obstacle so
		// it is not hidden behind it.
		if (Physics.Raycast(ray, out hit, distanc, 1))
		{
			transform.position = new Vector3(hit.point.x, currentHeight, hit.point.z);
		}
		

		transform.LookAt (target);
	}
}
