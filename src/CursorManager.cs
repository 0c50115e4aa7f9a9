/*
 * Switches the hardware cursor between a default and a hover texture, with the hotspot at the
 * top-left corner. The two flags skip the SetCursor call when that cursor is already set, so
 * repeated requests do nothing. Start applies the default.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour {

    public Texture2D defaultCursor;
    public Texture2D hoverCursor;
      
    private bool hoverCursorActive = false;
    private bool defaultCursorActive = false;
	// Use this for initialization
    void Start()
    {
        SetDefaultCursor();
    }

    public void SetDefaultCursor()
    {
        if (defaultCursorActive == false)
        {
			Debug.Log("setDefaultCursor");
            Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
            defaultCursorActive = true;
            hoverCursorActive = false;
        }
    }

    public void SetHoverCursor()
    {
        if (hoverCursorActive == false)
        {
			Debug.Log("setHoverCursor");
            Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
            hoverCursorActive = true;
            defaultCursorActive = false;
        }
    }
}
