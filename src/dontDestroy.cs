using UnityEngine;

public class dontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Awake runs before any Start, so the object is marked persistent before a scene change.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
