/*
 * At start, shows button_Continue only when GeneralScript's firstTime is not 1, hiding
 * button_Arcade instead; all three objects are found by name.
 */
using UnityEngine;

public class HideButton : MonoBehaviour
{
    private GeneralScript generalScript;
	// Use this for initialization
	void Start ()
	{
	    generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
	    if (generalScript.firstTime == 1)
	    {
            GameObject.Find("button_Continue").SetActive(false);
	    }
	    else
	    {
            GameObject.Find("button_Continue").SetActive(true);
            GameObject.Find("button_Arcade").SetActive(false);
	    }
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
