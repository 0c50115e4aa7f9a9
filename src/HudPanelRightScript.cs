/*
 * Places a HUD panel at a chosen screen corner whatever the resolution. Start measures the panel's
 * on-screen rectangle with GUIRectWithObject, scales it, and works out the panel centre in screen
 * pixels from the corner and the two margins. That point goes back through the main camera to
 * world space and then into camera-local space, which is written to localPosition, so it lands
 * correctly when the panel's parent is the main camera. It runs once, so later resolution changes
 * do not move the panel.
 */
using UnityEngine;


public class HudPanelRightScript : MonoBehaviour
{

    public enum Pozitii
    {
        SusDreapta = 0,
        SusStanga = 1,
        JosDreapta = 2,
        JosStanga = 3
        
    }

    private Vector3 initPos;
    private float screenWidth;
    private Vector3 newPos;
    private Rect panelSize;
    private Vector2 panel2DPos;
    private GameObject panelBack;
	
    /// <summary>
    /// Margins in screen pixels from the side edge and from the top or bottom edge.
    /// </summary>
    public float distLatime;
    public float distInaltime;

    private GameObject cameraRef;
    public Pozitii positions;

    // Use this for initialization
	void Start () {
         
	    cameraRef = GameObject.Find("Main Camera");
        screenWidth = Screen.width;
        //Repozitionarea elementelor HUD-ului in conformitate cu rezolutia/aspect ratio-ul
      

        newPos = cameraRef.camera.WorldToScreenPoint(this.transform.position);

        // The rect is taken from renderer bounds and then multiplied by the local x and y scale.
        panelSize = GUIRectWithObject(this.gameObject);
        panelSize.width *= this.transform.localScale.x;
        panelSize.height *= this.transform.localScale.y;
        
        switch (positions.ToString())
        {
            case "SusDreapta":
                // Example: a 1920x1080 screen, margins of 20 and a 200x100 panel give a centre at
                // (1800, 1010).
                panel2DPos = new Vector2(Screen.width - distLatime - panelSize.width/2,Screen.height - distInaltime  - panelSize.height/2);
                break;

            case "SusStanga":
                panel2DPos = new Vector2(distLatime + panelSize.width/2, Screen.height - distInaltime  - panelSize.height/2);
                break;

            case "JosDreapta":
                // Bottom corners add half the height to distInaltime, as top corners move it
                // inward: with distInaltime 20 and height 100 the centre sits at y = 70.
                panel2DPos = new Vector2(screenWidth - distLatime - panelSize.width/2 , distInaltime + panelSize.height/2);
                break;

            case "JosStanga":
                panel2DPos = new Vector2(distLatime + panelSize.width/2, distInaltime + panelSize.height/2);
                break;

            // A value outside the four names leaves panel2DPos at zero, the bottom-left screen
            // corner.
            default:
                break;
        }
        // The z is the panel's current local depth, which ScreenToWorldPoint uses as the distance
        // in front of the camera.
        newPos = new Vector3(panel2DPos.x, panel2DPos.y, this.transform.localPosition.z);
        newPos = cameraRef.camera.ScreenToWorldPoint(newPos);
        newPos = cameraRef.camera.transform.InverseTransformPoint(newPos);
        this.transform.localPosition = newPos;
	}

    // Calculeaza pentru obiectul 3D primit ca parametru dimensiunile dreptunghiului 2D pe ecran
    Rect GUIRectWithObject(GameObject go)
    {
        // Projects the eight corners of the world bounding box to screen pixels and keeps the
        // smallest and largest x and y, so the rect encloses the whole box as the camera sees it;
        // depth is dropped in the Vector2 conversion.
        Vector3 cen = go.transform.renderer.bounds.center;
        Vector3 ext = go.transform.renderer.bounds.extents;
        Vector2[] extentPoints = new Vector2[8]
         {
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x-ext.x, cen.y-ext.y, cen.z-ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x+ext.x, cen.y-ext.y, cen.z-ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x-ext.x, cen.y-ext.y, cen.z+ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x+ext.x, cen.y-ext.y, cen.z+ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x-ext.x, cen.y+ext.y, cen.z-ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x+ext.x, cen.y+ext.y, cen.z-ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x-ext.x, cen.y+ext.y, cen.z+ext.z)),
              cameraRef.camera.WorldToScreenPoint(new Vector3(cen.x+ext.x, cen.y+ext.y, cen.z+ext.z))
         };
        Vector2 min = extentPoints[0];
        Vector2 max = extentPoints[0];
        foreach (Vector2 v in extentPoints)
        {
            min = Vector2.Min(min, v);
            max = Vector2.Max(max, v);
        }
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
	// Update is called once per frame
	void Update () {
	
	}


}
