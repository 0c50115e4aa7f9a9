/*
 * Places its object once, at startup, on a screen corner turned into a world point through "Main
 * Camera", using the same rule as ArrangeLeft. screenWidth true means the right edge
 * (Screen.width) and false the left; screenHeight true means the top and false the bottom. varZ is
 * the distance from the camera. Exactly one branch matches.
 */
using UnityEngine;

public class ArrangeRight : MonoBehaviour {

    public float varZ;
	public bool screenWidth = true;
	public bool screenHeight = true;
	
	// Use this for initialization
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
