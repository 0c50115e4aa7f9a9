/*
 * Swaps its sprite between onDown and onUp depending on whether a ray from "Main Camera" hits a
 * collider named like this object, within layer mask 4096. On touch devices it checks the first
 * touch every frame and shows onUp when the screen is not touched. On PC a hit changes the sprite
 * only when Fire1 is released, while a miss resets it to onUp at once.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {
	
	
	GeneralScript generalScript;
	GameObject mainCamera;
	public Sprite onUp;
	public Sprite onDown;
	

	void Start () {
		mainCamera = GameObject.Find("Main Camera");
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
	}
	
	void Update () {
		
		if (!GeneralScript.isPc) {
			if (Input.touchCount > 0) {	
				
				Touch touch = Input.GetTouch(0);		 
				RaycastHit hit;
				Ray ray = mainCamera.camera.ScreenPointToRay(touch.position);
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, 4096))
				{
					// Matching is by name, so any collider that shares this object's name also
					// presses it.
					if (hit.collider.name == gameObject.name)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = onDown;
					}
					else
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = onUp;
					}

				}
				else
				{
						gameObject.GetComponent<SpriteRenderer>().sprite = onUp;
				}
			}
			else
			{
				gameObject.GetComponent<SpriteRenderer>().sprite = onUp;
			}
		}
		
		else
		{
			RaycastHit hit;
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, 4096))
			{
				// On PC the sprite is set only on the release frame, so a click shows onDown after
				// the button is let go.
				if (Input.GetButtonUp("Fire1"))
				{
					if (hit.collider.name == gameObject.name)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = onDown;
					}
					else
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = onUp;
					}
				}
			}
			else
			{
				gameObject.GetComponent<SpriteRenderer>().sprite = onUp;
			}	
			
		}
		
	}
}
