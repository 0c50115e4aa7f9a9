/*
 * Every frame, pins its object to the top-right screen corner, 0.4 units in front of "Main
 * Camera".
 */
using UnityEngine;

public class ArrangeRightSound : MonoBehaviour {
	
	
	void Update () {
		
	
			var theScreenPosition = (GameObject.Find("Main Camera")).camera.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height, 0.4f));        
            gameObject.transform.position = theScreenPosition;
		
	
	}
	
}
