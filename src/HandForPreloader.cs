/*
 * Swaps the system cursor for a hand texture while the mouse is over this object's collider. Enter
 * hides the system cursor and sets showCursor, OnGUI draws the hand each GUI pass, and exit
 * restores the cursor.
 */
using UnityEngine;

public class HandForPreloader : MonoBehaviour
{

    // Mouse cursor
    public Texture2D cursorImage;
	private bool showCursor;
    // Cursor size of image
    private int cursorWidth = 25;
    private int cursorHeight = 25;
    
	string defaultResource = "Hand";

    // Use this for initialization
    void Start()
    {
        // Set default mouse cursor image
        if (!cursorImage) {
            cursorImage = (Texture2D)Resources.Load( defaultResource );
        }
   	}
	
	 void Update()
    {

    }
	void OnMouseEnter()
    {
        Screen.showCursor = false;
        showCursor = true;
    }

    void OnGUI()
    {
        if (showCursor) 
		{
            // GUI y grows downward while mouse y grows upward, hence the flip.
            GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, cursorWidth, cursorHeight),cursorImage);
        }
    }

    void OnMouseExit()
    {
        showCursor = false;
        Screen.showCursor = true;
    }
    
}
