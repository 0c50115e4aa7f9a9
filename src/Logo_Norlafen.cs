/*
 * On a left click, casts a ray from the camera named "Main Camera" against the ButoaneInterfete
 * layer. A hit on the logo sends the parent page to the portal, tagged with the hosting domain.
 */
using UnityEngine;

public class Logo_Norlafen : MonoBehaviour
{
	string url;
	GameObject mainCamera;
	// Use this for initialization
	void Start ()
	{
		// Update relies on this object having a camera.
		mainCamera = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetButtonDown("Fire1")) 
		{
            RaycastHit hit;
            Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
            //Main Camera
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("ButoaneInterfete"))) 
			{
                if (hit.collider.name == "NorlafenLogo" || hit.collider.name == "NorlafenLogo(Clone)") 
				{
					try{
						url = Application.absoluteURL.Split ('/')[2].Replace ("www.",string.Empty);
					}
					catch{
						url = Application.absoluteURL;
					}
					// The domain is escaped so it cannot break the query string; a null URL
					// becomes empty.
					Application.ExternalEval("parent.location.href='http://www.norlafen.com/?utm_source=" + WWW.EscapeURL(url ?? string.Empty) + "&utm_medium=Logo&utm_campaign=Truck-Attack'");
				}
            }
        }	
	}
}
