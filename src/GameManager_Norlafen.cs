/*
 * Builds the portal-branded opening screen by spawning the preloader, play button and more-games
 * button from Resources. It sizes and places the preloader by screen shape, then reveals the play
 * button after 7.5 seconds. Each frame, a left click casts a ray on the Default layer and acts on
 * the hit collider's name. Play logs the hosting domain as an analytics event and loads
 * GoToSceneName. More-games sends the parent page to the portal, with the domain as the tracking
 * source.
 */
using UnityEngine;

public class GameManager_Norlafen : MonoBehaviour {
	
	private GameObject preloader;
	private GameObject playbtn;
	private GameObject moregames;
	private Vector3 camPos;
	private Vector3 preScale;
	private string url;
	public string GoToSceneName;
	
	// Use this for initialization
	void Start () {
		// World position of the top-right screen corner; comparing its x and y below chooses
		// between the two preloader layouts.
		camPos = GameObject.Find("NorlafenCamera").camera.ScreenToWorldPoint(new Vector3(Screen.width ,Screen.height));
		preloader = (GameObject)Instantiate( Resources.Load<GameObject>("NorlafenPreloader") );
		playbtn = Instantiate (Resources.Load<GameObject>("Play_btn")) as GameObject;
		playbtn.SetActive(false);
		moregames = Instantiate (Resources.Load<GameObject>("MoreGames_btn")) as GameObject;
		
		preloader.transform.localScale = preScale = new Vector3(0.02f,0.02f,0);
		
		if (camPos.x > camPos.y){
			preloader.transform.position = new Vector3(-8,6,1);
		}
		else{
			// Narrow-screen case: the scale is halved, so 0.02 becomes 0.01.
			preloader.transform.localScale = new Vector3(preScale.x/2,preScale.y/2,1);
			preloader.transform.position = new Vector3(-4.3f,5,10);
		}
		
		// Play stays hidden until GoNext runs.
		Invoke("GoNext",7.5f);
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetButtonDown("Fire1")) {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default"))) {
                // Spawned copies carry the "(Clone)" suffix, so both names are matched.
                if (hit.collider.name == "Play_btn" || hit.collider.name == "Play_btn(Clone)") {
					try{
						url = Application.absoluteURL.Split ('/')[2].Replace ("www.",string.Empty);
					}
					catch{
						url = Application.absoluteURL;
					}
					GA.API.Design.NewEvent("Host:"+ url);
	
	                Application.LoadLevel( GoToSceneName );
				}
				if (hit.collider.name == "MoreGames_btn" || hit.collider.name == "MoreGames_btn(Clone)") {
					try{
						url = Application.absoluteURL.Split ('/')[2].Replace ("www.",string.Empty);
					}
					catch{
						url = Application.absoluteURL;
					}
					Application.ExternalEval("parent.location.href='http://www.norlafen.com/?utm_source=" + WWW.EscapeURL(url ?? string.Empty) + "&utm_medium=Norlafen-Preloader&utm_campaign=Truck-Attack'");
					GA.API.Design.NewEvent("Hit:NorlafenPreloader");
				}
            }
        }	
	
	}
	
	void GoNext(){
		playbtn.SetActive(true);
	}
}
