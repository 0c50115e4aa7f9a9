/*
 * Samples player controls every frame into four private static fields that other scripts read
 * through GetInputValues. Update clears all four first, so a value only lasts while its key or
 * touch is held, and reads input only while LevelManager.cursaStart is true. The PC path uses the
 * keyboard; otherwise each touch is raycast against the Controls layer and matched by collider
 * name. In Level1 it also reports to LevelManager whether accelerate is held and raises startRace
 * on the first accelerate press.
 */
using UnityEngine;


public class InputManager : MonoBehaviour
{
	#region static variables
	private static int accelerate;
    private static int brake;
    private static bool fire;
    private static float tiltAmount;
	#endregion

    private LevelManager levelManager;
    private GameObject mainCamera;

    [HideInInspector]
    public bool firstAccPress; 

    private GeneralScript generalScript;
    void Start()
    {
        if (Application.loadedLevelName == "Level1")
        {
            // levelManager exists only in Level1, and every later use checks the scene name first.
            levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        }

        firstAccPress = true;
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        mainCamera = GameObject.Find("Main Camera");
    }

    void Update()
    {

        if (Application.loadedLevelName == "Level1")
        {
            // Cleared each frame so accPress is true only in frames where accelerate is held.
            levelManager.accPress = false;
        }
        accelerate = 0;
        brake = 0;
        tiltAmount = 0;
        fire = false;

        if (LevelManager.cursaStart)
        {
            if (GeneralScript.isPc)
            {
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    accelerate = 1;
                    if (Application.loadedLevelName == "Level1")
                    {
                        levelManager.accPress = true;
                    }
                    // firstAccPress starts true and is cleared on the first press, so startRace is
                    // set at most once per component; outside Level1 the first press is used up
                    // without setting it.
                    if (firstAccPress)
                    {
                        if (Application.loadedLevelName == "Level1")
                        {
                            levelManager.startRace = true;
                        }
                        firstAccPress = false;
                    }

                }
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    brake = 1;
                }
                // Checked after UpArrow, so holding both gives -1 while accPress stays true.
                if (Input.GetKey(KeyCode.LeftAlt))
                {
                    accelerate = -1;
                }
               
                if (Input.GetKey(KeyCode.Space))
                {
                    fire = true;
                }

                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    tiltAmount = -0.15f;
                }
                // Right wins when both arrows are held because it is assigned last.
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    tiltAmount = 0.15f;
                }
            }

            if (!GeneralScript.isPc)
            {
                if (Input.touchCount > 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch mytouch = Input.GetTouch(i);
                        RaycastHit raycastHit;
                        Ray ray = mainCamera.camera.ScreenPointToRay(mytouch.position);

                        // The mask keeps only the Controls layer: if that layer were 8, the mask
                        // would be 256.
                        if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Controls")))
                        {
                            if (raycastHit.collider.name == "Brake")
                            {
                                brake = 1;
                                print("FRANAAAAAAA");
                            }

                            if (raycastHit.collider.name == "Accelerate")
                            {
                                print("APASSSSSS " + accelerate);
                                accelerate = 1;

                                if (Application.loadedLevelName == "Level1")
                                {
                                    levelManager.accPress = true;
                                }
                                if (firstAccPress)
                                {
                                    if (Application.loadedLevelName == "Level1")
                                    {
                                        levelManager.startRace = true;
                                    }
                                    firstAccPress = false;
                                }

                            }

                            // Touches are handled in index order, so one touch can accelerate
                            // while another steers; with Left and Right both touched, the later
                            // touch sets the tilt.
                            if (raycastHit.collider.name == "Left")
                            {
                                tiltAmount = -0.15f;
                            }
                            if (raycastHit.collider.name == "Right")
                            {
                                tiltAmount = 0.15f;
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Returns the values written by the most recent Update; a caller running earlier in the same
    /// frame gets the previous frame's input.
    /// </summary>
    public static void GetInputValues(out int _acc, out int _brake, out bool _fire, out float _tiltAmount)
    {
    	_acc = accelerate;
        _brake = brake;
        _fire = fire;
        _tiltAmount = tiltAmount;
    }
}
