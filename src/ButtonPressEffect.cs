/*
 * Replaces the system cursor with a 25 by 25 texture while the mouse is over this object's
 * collider. OnMouseEnter hides the system cursor and sets showCursor, OnGUI draws the texture at
 * the mouse, and OnMouseExit restores the system cursor. The texture falls back to the Resources
 * asset "Hand" when none is assigned. On PC, Update prints the collider name when a ray under the
 * mouse hits a collider named like this object.
 */
using UnityEngine;

public class ButtonPressEffect : MonoBehaviour {
	
    private int cursorWidth = 25;
    private int cursorHeight = 25;
    private string defaultResource = "Hand";
    public Texture2D cursorImage;
    private bool showCursor;

	private GameObject mainCamera;
		
	private float scale = 0.1f;
	private float currentScale;
	private float percent;
	private float newScale;
	
	private bool hitbutton;
	
	public static bool wasScaled = false;
	
	
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("Main Camera");
		if(!cursorImage)
        {
            cursorImage = (Texture2D)Resources.Load(defaultResource);
        }
        showCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
			
		
		
		// Pc
		if (GeneralScript.isPc)
		{
			RaycastHit hit;
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, 4096))
			{
				if(hit.collider.name == gameObject.name)
					print(hit.collider.name);
			}
		}
	}
	
	  void OnMouseEnter()
    {
        Screen.showCursor = false;
        showCursor = true;
    }
     
    void OnGUI()
    {
        if(showCursor)
        {
            // GUI y runs downward from the top, so the mouse y is flipped against Screen.height.
            GUI.DrawTexture(new Rect(Input.mousePosition.x,Screen.height-Input.mousePosition.y,cursorWidth,cursorHeight), cursorImage);
        }
		
    }
     
    void OnMouseExit()
    {
        showCursor = false;
        Screen.showCursor = true;
    }
	
}
