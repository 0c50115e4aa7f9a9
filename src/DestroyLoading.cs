/*
 * Holds ButtonsManager.interfataDeschisa true for three seconds, then destroys this object, clears
 * the flag and sets loadinWasDestroy.
 */
using UnityEngine;

public class DestroyLoading : MonoBehaviour {
	public static bool loadinWasDestroy;
	void Start () {

		Invoke ("DestroyLoadingStartGame", 3f);
		ButtonsManager.interfataDeschisa = true;
	}
	
	void Update () {
	
	}

	void DestroyLoadingStartGame(){
		Destroy(gameObject);
		ButtonsManager.interfataDeschisa = false;
		loadinWasDestroy = true;
	}
}
