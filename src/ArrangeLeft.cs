/*
 * Places its object once, at startup, on a screen corner turned into a world point by the camera
 * named "Main Camera". screenWidth picks the right edge over the left, screenHeight the top over
 * the bottom, and varZ sets the distance in front of the camera. The four branches cover every
 * flag combination, so exactly one runs.
 */
using UnityEngine;

public class ArrangeLeft : MonoBehaviour {

    public float varZ;
	public bool screenWidth = true;
	public bool screenHeight = true;
	
	
	 void Start () {
		
		if(screenWidth && screenHeight)
		{
			var theScreenPosition = (GameObject.Find("Main Camera")).camera.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height, varZ));        
            gameObject.transform.position = theScreenPosition;
		}
		if(screenWidth && !screenHeight)
		{
			var theScreenPosition = (GameObject.Find("Main Camera")).camera.ScreenToWorldPoint(new Vector3(Screen.width , 0, varZ));        
            gameObject.transform.position = theScreenPosition;
		}
		if(!screenWidth && screenHeight)
		{
			var theScreenPosition = (GameObject.Find("Main Camera")).camera.ScreenToWorldPoint(new Vector3(0 , Screen.height, varZ));        
            gameObject.transform.position = theScreenPosition;
		}
		if(!screenWidth && !screenHeight)
		{
			var theScreenPosition = (GameObject.Find("Main Camera")).camera.ScreenToWorldPoint(new Vector3(0,0, varZ));        
            gameObject.transform.position = theScreenPosition;
		}
	}
	
}
