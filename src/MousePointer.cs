/*
 * Replaces the system cursor with a texture while the mouse is over this object's collider:
 * OnMouseEnter hides the system cursor and sets a flag, OnGUI then draws the texture at the mouse
 * position, and OnMouseExit restores the system cursor.
 */
using UnityEngine;

public class MousePointer : MonoBehaviour {

    public Texture2D cursorImage;
    private bool showCursor = false;
    private int cursorWidth = 16;
    private int cursorHeight = 16;
    string defaultResource = "Hand";
  
	private void Start () {
	    // Falls back to the Hand texture in Resources when none is assigned.
	    if(!cursorImage){
			cursorImage = (Texture2D)Resources.Load(defaultResource);
			Debug.Log(cursorImage);
		}
		
	}
	

    private void OnMouseEnter()
    {
        Debug.Log("Entered");
        Screen.showCursor = false;
        showCursor = true;
    }

    private void OnGUI()
    {
        if (showCursor)
        {
            // The y coordinate is flipped because GUI space starts at the top.
            GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, cursorWidth, cursorHeight), cursorImage);
        }
    }

    private void OnMouseExit()
    {
        Debug.Log("Left");
        showCursor = false;
        Screen.showCursor = true;
    }
}
