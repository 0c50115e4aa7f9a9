/*
 * Starts the level when the player clicks on PC, or lifts the first touch on mobile, over a
 * collider named StartGame: it sets startGame on the LevelManager and destroys the hint object.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	private GeneralScript generalScript;
	void Start () {
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>() ;
	}
	
	void Update () {

		if(GeneralScript.isPc){
		// DETERMINARE START MAIN LEVEL PE MOBIL SI PC 
		/////////////////// PC
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The mask 1<<12 lets the ray hit only layer 12; the click counts only on the frame
			// the button goes down.
			if(Physics.Raycast(ray,out hit,Mathf.Infinity,1<<12)){
				if(Input.GetButtonDown("Fire1")){
					if(hit.collider.name == "StartGame")
					{
						GameObject.Find("LevelManager").GetComponent<LevelManager>().startGame = true;
						Destroy(GameObject.Find("Hint(Clone)"));						
					}
				}
			}

		}
		else{
			if(Input.touchCount>0){
				Touch touch = Input.GetTouch(0);
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray,out hit,Mathf.Infinity,1<<12)){
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						if(hit.collider.name == "StartGame")
						{
							GameObject.Find("LevelManager").GetComponent<LevelManager>().startGame = true;
							Destroy(GameObject.Find("Hint(Clone)"));						
						}
					}
				}
			}
		}
	}
}
