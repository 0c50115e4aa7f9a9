using UnityEngine;


/// <summary>
/// Slides the "stanga" object to the origin over 0.6 s and, through CustomTween, calls
/// LoadingAnimationComplete when done.
/// </summary>
public class LoadingAnimation : MonoBehaviour
{
    private GameObject parteaStanga;
	// Use this for initialization
	void Start ()
	{
        parteaStanga = GameObject.Find("stanga");
        // Flags an interface as open while loading runs.
        ButtonsManager.interfataDeschisa = true;
        GameObject.Find("GeneralScript").GetComponent<CustomTween>().CustomTweenType("MoveTo", parteaStanga, 0, 0, 0, 0.6f, iTween.EaseType.linear.ToString(), true,"LoadingAnimationComplete", 0,string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
