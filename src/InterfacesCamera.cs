/*
 * Swings the camera back and forth around the object named target at 10 degrees per second, always
 * facing it; Start resets timeScale to 1 so the deltaTime-scaled motion is not frozen.
 */
using UnityEngine;


public class InterfacesCamera : MonoBehaviour
{
    private bool stanga = true;
    public Transform target;
	// Use this for initialization
	void Start () {
	    Time.timeScale = 1;
        target = GameObject.Find("target").transform;
	}
	
	// Update is called once per frame
	void Update () {
	    // Yaw wraps at 360, so each direction uses two ranges: it turns up to about 30 degrees,
	    // then back down through 0 to about 345, then reverses.
	    if (stanga)
	    {
	        if (transform.eulerAngles.y < 30)
	        {
                transform.RotateAround(target.position, Vector3.up, 10*Time.deltaTime);
	        }
	        else if (transform.eulerAngles.y >= 335 && transform.eulerAngles.y < 360)
	        {
                transform.RotateAround(target.position, Vector3.up, 10*Time.deltaTime);
	        }
	        else { stanga = false; }
	    }
	    else if (transform.eulerAngles.y > 345) {
	        transform.RotateAround(target.position, -Vector3.up, 10*Time.deltaTime);
	    }
	    else if (transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 40) {
	        transform.RotateAround(target.position, -Vector3.up, 10*Time.deltaTime);
	    }
        else { stanga = true; }



        transform.LookAt(target);
	}
}
