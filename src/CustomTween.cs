/*
 * Wraps iTween calls and handles the screen changes that follow them. CustomTweenType,
 * CustomMoveTo, CustomFadeType and CustomColorTween each pack their arguments into an iTween
 * Hashtable. Each of those tweens runs on unscaled time and names a completion method on this same
 * GameObject, so handlers such as OnCompleteTween must be on a component of this object.
 * LoadingAnimationComplete reads GeneralScript.pausePress and ButtonsManager.playButton and
 * buttonPress to choose what to do: reload the Interfaces scene, swap menu prefabs in place, or
 * load Level1. OnLevelWasLoaded rebuilds the level select menu or starts game music after a scene
 * load, and one second later PausePress clears pausePress.
 */
using UnityEngine;
using System.Collections;

public class CustomTween : MonoBehaviour {
	/// <summary>
	/// References cached once in Start by scene object name. generalPlay and buttonManager are both
	/// ButtonsManager: the first comes from the GeneralScript object and the second from this
	/// object.
	/// </summary>
	private GeneralScript generalScript;
	private ButtonsManager generalPlay;
	private SoundManager soundManager;
	private CameraAnimationUpgrade cameraAnimation;
	private ButtonsManager buttonManager;
	private LevelSelectManager levelselectmanager;
	private CarController carcontroller;
	private GameObject maincar; 
	/// <summary>
	/// Set to true when Back leaves the Upgrade interface and never cleared in this class.
	/// </summary>
	public static bool gofromupgrade;
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so each named object must
	/// exist and be active when Start runs; otherwise the chained GetComponent call throws.
	/// </summary>
	void Start (){
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();		
		generalPlay = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		soundManager = GameObject.Find("GeneralScript").GetComponent<SoundManager>();
		cameraAnimation = GameObject.Find("Main CameraAll").GetComponent<CameraAnimationUpgrade>();
		buttonManager = gameObject.GetComponent<ButtonsManager>();
		maincar = GameObject.Find("MainCar");
		carcontroller = GameObject.Find("MainCar").GetComponent<CarController>();

	}

	void Update () {
	}
	
	/// <summary>
	/// Returns true when tweenType names one of the seven supported tweens. An unknown name still
	/// starts a MoveTo with the same arguments but returns false. For RotateBy, iTween reads x, y
	/// and z as fractions of a full turn, so customY = 0.5 turns 180 degrees about Y.
	/// </summary>
	internal bool CustomTweenType(string tweenType = "MoveTo", 
									  GameObject objToTween = null,
									  float customX = 1,
									  float customY = 1,
									  float customZ = 0.01f,
									  float customTime = 1,
									  string easeType = "linear",
									  bool isLocal = false,
									  string OnCompleteMethod = "OnCompleteTween",
									  float customTweenDelay = 0,
									  string customTweenName = ""
									  ){
		
			Hashtable tween = new Hashtable();
			tween.Add("x", customX);
			tween.Add("y", customY);
			tween.Add("z", customZ);
			tween.Add("time", customTime);
			// Unscaled time keeps the tween running while Time.timeScale is 0.
			tween.Add("ignoretimescale", true);
			tween.Add("delay",customTweenDelay);
			tween.Add("name",customTweenName);
			tween.Add("easetype",easeType);
			tween.Add("islocal", isLocal);
			tween.Add("oncomplete",OnCompleteMethod);
			// iTween calls the method named by oncomplete on this GameObject, not on objToTween.
			tween.Add("oncompletetarget", this.gameObject);
		
		switch(tweenType){
			case "MoveTo":
				iTween.MoveTo(objToTween, tween);
				return true;
			case "ScaleTo":
				iTween.ScaleTo(objToTween, tween);
				return true; 
			case "MoveFrom":
				iTween.MoveFrom(objToTween,tween);
				return true;
			case "ScaleFrom":
				iTween.ScaleFrom(objToTween, tween);
				return true;
			case "RotateTo":
				iTween.RotateTo(objToTween, tween);
				return true;
			case "RotateFrom":
				iTween.RotateFrom(objToTween, tween);
				return true;
			case "RotateBy":
				iTween.RotateBy(objToTween, tween);
				return true;
			default:
				iTween.MoveTo(objToTween, tween);
				return false;
		}
	}
	
	/// <summary>
	/// A one-point array is sent as a plain target position, while two or more points are sent as
	/// an iTween path. A null customPath throws on the Length check. Unlike the other helpers, this
	/// one adds no delay or name key.
	/// </summary>
	internal void CustomMoveTo(Vector3[] customPath,
									  GameObject objToTween = null,
									  float customTime = 1,
									  string easeType = "linear",
									  string OnCompleteMethod = "OnCompleteTween"
	                                  )
	{
		
		Hashtable tween = new Hashtable();
		if (customPath.Length == 1) 
		{
			tween.Add ("position", customPath[0]);
		} 
		else 
		{
			tween.Add("path", customPath);
		}
		tween.Add("time", customTime);
		tween.Add("ignoretimescale", true);
		tween.Add("easetype",easeType);
		tween.Add("oncomplete",OnCompleteMethod);
		tween.Add("oncompletetarget", this.gameObject);
		
		iTween.MoveTo(objToTween, tween);
	}
	
	/// <summary>
	/// Tweens the alpha of objToTween and returns true for FadeTo or FadeFrom. Any other tweenType
	/// starts nothing and returns false, so its oncomplete method is never called.
	/// </summary>
	internal bool CustomFadeType(string tweenType = "FadeTo", 
									  GameObject objToTween = null,
									  float customAlpha = 1,
									  float customTime = 1,
									  string easeType = "linear",
									  string OnCompleteMethod = "OnCompleteTween",
									  float customTweenDelay = 0,
									  string customTweenName = ""
									  ){
		
		Hashtable tween = new Hashtable();
		tween.Add("alpha", customAlpha);
		tween.Add("time", customTime);
		tween.Add("ignoretimescale", true);
		tween.Add("delay",customTweenDelay);
		tween.Add("name",customTweenName);
		tween.Add("easetype",easeType);
		tween.Add("oncomplete",OnCompleteMethod);
		tween.Add("oncompletetarget", this.gameObject);
		
		switch(tweenType){
		case "FadeTo":
			iTween.FadeTo(objToTween, tween);
			return true;
		case "FadeFrom":
			iTween.FadeFrom(objToTween, tween);
			return true; 
		default:
			
			return false;
		}
	}
	
	/// <summary>
	/// Every color tween waits a fixed 0.05 s and reports to OnCompleteColorTween by default. An
	/// unknown tweenType falls back to ColorTo but returns false.
	/// </summary>
	internal bool CustomColorTween(Color customColor,
	                               string tweenType = "ColorTo",
	                               GameObject objToTween = null,
								   float customTime = 1,
	                               string easeType = "linear",
	                               string OnCompleteMethod = "OnCompleteColorTween",
									string name = ""
	                               ){
		Hashtable tween = new Hashtable();
		tween.Add("color", customColor);
		tween.Add("time", customTime);
		tween.Add("delay",0.05f);
		tween.Add("ignoretimescale", true);
		tween.Add("easetype",easeType);
		tween.Add("oncomplete",OnCompleteMethod);
		tween.Add("oncompletetarget", this.gameObject);
		tween.Add ("name", name);
		
		switch(tweenType){
		case "ColorTo":
			iTween.ColorTo(objToTween, tween);
			return true;
		case "ColorFrom":
			iTween.ColorFrom(objToTween, tween);
			return true; 
		default:	
			iTween.ColorTo(objToTween, tween);
			return false;
		}
	}

	/// <summary>
	/// Scheduled through Invoke after Back handling and scene loads; it removes Loading(Clone) and
	/// clears ButtonsManager.interfataDeschisa. Invoke delays follow Time.timeScale, unlike the
	/// tweens above.
	/// </summary>
	void showTitle(){
		Destroy(GameObject.Find("Loading(Clone)"));
		ButtonsManager.interfataDeschisa = false;
	}

	/// <summary>
	/// Shows a smart banner at the top with zero offsets through GeneralScript.adsManager; in this
	/// class it is called only on non-PC builds.
	/// </summary>
	void reclamaTopCenter(){
		GeneralScript.adsManager.ShowBannerAds(AdmobAd.bannerInterfaces, AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Top, 0, 0);
	}

	/// <summary>
	/// Same as reclamaTopCenter but anchored at the bottom.
	/// </summary>
	void reclamaBottomCenter(){
		GeneralScript.adsManager.ShowBannerAds(AdmobAd.bannerInterfaces, AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom, 0, 0);
	}

	/// <summary>
	/// Takes one of three paths. With pausePress set, it closes banners on non-PC builds and
	/// reloads the Interfaces scene. With playButton false, it swaps menu prefabs in the current
	/// scene according to buttonPress. Otherwise it loads Level1.
	/// </summary>
	void LoadingAnimationComplete() {
		if (generalScript.pausePress) {
			if(!GeneralScript.isPc){
				AdvertisementManager.CloseBannerAds();
			}
			Application.LoadLevel("Interfaces");
		} else if(!generalPlay.playButton) {
			//Play scena Interfete la trecere
			if (generalPlay.buttonPress == "Continue") {
				// The clone named from currentInterface must be destroyed before currentInterface
				// is reassigned, because the lookup uses the old name; for example, if it holds
				// LevelSelect, LevelSelect(Clone) is removed before the value becomes Upgrade.
				Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
				Destroy(GameObject.Find("Title(Clone)"));
				Destroy(GameObject.Find("Loading(Clone)"));
				ButtonsManager.interfataDeschisa = false;
				generalScript.currentInterface = "Upgrade";
				print (Application.loadedLevelName + "  " + generalScript.currentInterface);
				// The Upgrade views disable SmoothFollowTitle and enable CameraRotate on Main
				// CameraAll, and Back reverses both flags.
				GameObject.Find("Main CameraAll").GetComponent<SmoothFollowTitle>().enabled = false;
				GameObject globalObjCar = (GameObject)Instantiate(Resources.Load("Upgrade"));
				GameObject UpgradeDecor = (GameObject)Instantiate (Resources.Load ("UpgradeDecor"));
				// Parented to Main Camera with local position (0,0,1), so the Upgrade prefab sits
				// one unit along the camera's local Z.
				globalObjCar.transform.parent = GameObject.Find("Main Camera").transform;
				globalObjCar.transform.localPosition = new Vector3(0,0,1);
				globalObjCar.transform.localEulerAngles = Vector3.zero;
				GameObject.Find ("Main CameraAll").GetComponent<CameraRotate>().enabled = true;
				Resources.UnloadUnusedAssets();
			}
			// Arcade resets Main Camera to the origin with identity rotation before adding
			// LevelSelect, so its world position (0,0,10) is also 10 units along the camera's
			// local Z.
			if (generalPlay.buttonPress == "Arcade")
			{
				Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
				if(!GeneralScript.isPc){
					AdvertisementManager.CloseBannerAds();
				}
				generalScript.currentInterface = "LevelSelect";
				GameObject mainCam = GameObject.Find("Main Camera");
				mainCam.transform.position = Vector3.zero;
				mainCam.transform.rotation = Quaternion.identity;;
				GameObject levelSelect = (GameObject)Instantiate(Resources.Load("LevelSelect"));
				levelSelect.transform.parent = mainCam.transform;
				levelSelect.transform.position = new Vector3(0,0,10);
				levelSelect.transform.rotation = Quaternion.identity;
				Destroy(GameObject.Find("Loading(Clone)"));
				ButtonsManager.interfataDeschisa = false;
				Resources.UnloadUnusedAssets();
				levelselectmanager = GameObject.Find("LevelSelectManager").GetComponent<LevelSelectManager>();
				
			}
			if (generalPlay.buttonPress == "Upgrade(Clone)")
			{
				Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
				Destroy (GameObject.Find ("Title(Clone)"));
				if(!GeneralScript.isPc){
					AdvertisementManager.CloseBannerAds();
				}
				generalScript.currentInterface = "Upgrade";
				GameObject globalObjCar = (GameObject)Instantiate(Resources.Load("Upgrade"));
				
				globalObjCar.transform.parent = GameObject.Find("Main Camera").transform;
				globalObjCar.transform.localPosition = new Vector3(0,0,1);
                globalObjCar.transform.localEulerAngles = Vector3.zero;

				GameObject UpgradeDecor = (GameObject)Instantiate (Resources.Load ("UpgradeDecor"));
				UpgradeDecor.transform.parent = GameObject.Find("Main Camera").transform;


				GameObject.Find("Main CameraAll").GetComponent<SmoothFollowTitle>().enabled = false;
                GameObject.Find ("Main CameraAll").GetComponent<CameraRotate>().enabled = true;
				Destroy(GameObject.Find("Loading(Clone)"));
				ButtonsManager.interfataDeschisa = false;
				Resources.UnloadUnusedAssets();
			}
			// Back reverses one step: from Upgrade it returns to LevelSelect with Title, and from
			// LevelSelect it returns to TitleScreen. Any other currentInterface only unloads
			// unused assets.
			if (generalPlay.buttonPress == "Back" || generalPlay.buttonPress == "Back(Clone)") 
			{
				if(generalScript.currentInterface == "Upgrade")
				{
					Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
					Destroy(GameObject.Find("UpgradeDecor(Clone)"));
					if(!GeneralScript.isPc){
						AdvertisementManager.CloseBannerAds();
					}
					// showTitle runs two seconds later, so Loading(Clone) and interfataDeschisa
					// stay as they are until then.
					Invoke("showTitle", 2.0f);
					generalScript.currentInterface = "LevelSelect";
					gofromupgrade=true;
					Instantiate(Resources.Load("Title"));

					GameObject levelSelect = (GameObject)Instantiate(Resources.Load("LevelSelect"));
					levelSelect.transform.parent = GameObject.Find("Main Camera").transform;
					levelSelect.transform.localPosition = new Vector3(0,0,10);
					levelSelect.transform.localEulerAngles = Vector3.zero;	
					
					
					// The camera is reset after LevelSelect is placed with local coordinates, so
					// the menu keeps its (0,0,10) offset from the camera.
					GameObject mainCam = GameObject.Find("Main Camera");
					mainCam.transform.position = Vector3.zero;
					mainCam.transform.rotation = Quaternion.identity;;
					
					GameObject.Find("Main CameraAll").GetComponent<SmoothFollowTitle>().enabled = true;
                    GameObject.Find ("Main CameraAll").GetComponent<CameraRotate>().enabled = false;
				}
				else if(generalScript.currentInterface == "LevelSelect")
				{
					Invoke("showTitle", 0.2f);
					Destroy(GameObject.Find("LevelSelect(Clone)"));
					generalScript.currentInterface = "TitleScreen";
					// Fixed camera pose for the title screen; TitleScreen is then parented at the
					// camera's local origin.
					GameObject.Find("Main Camera").transform.position = new Vector3(-2.268342f,0.453996f,1.232891f);
					GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(12.93f,0f,0.4361972f);
					GameObject titleScreen = (GameObject)Instantiate(Resources.Load("TitleScreen"));
					titleScreen.transform.parent = GameObject.Find("Main Camera").transform;
					titleScreen.transform.localPosition = Vector3.zero;
					titleScreen.transform.localEulerAngles = Vector3.zero;
					GameObject.Find("Main CameraAll").GetComponent<SmoothFollowTitle>().enabled = true;
					GameObject.Find("Main CameraAll").GetComponent<CameraRotate>().enabled = false;
					if(!GeneralScript.isPc){
						reclamaTopCenter();
					}
				}
				Resources.UnloadUnusedAssets();
			}
		}
		else {
			//Play scena Level1
			if (generalPlay.buttonPress == "RestartLevel")
			{
				// Also sets buttonPress to Pressed, so this value no longer matches RestartLevel.
				Application.LoadLevel ("Level1");
				generalPlay.buttonPress = "Pressed";
			}
			else if (generalPlay.buttonPress == "Start")
			{
				if(!GeneralScript.isPc){
					AdvertisementManager.CloseBannerAds();
				}
				// Upgrade levels and coins are written to PlayerPrefs only on the Start path.
				SaveUpgrades();
				Application.LoadLevel ("Level1");
			}
			else
			{
				Application.LoadLevel("Level1");
			}
			// Shared tail for all three Level1 paths: banners close on non-PC builds and
			// playButton is cleared, so the next call takes the menu branch unless pausePress is
			// set.
			if(!GeneralScript.isPc){
				AdvertisementManager.CloseBannerAds();
			}
			generalPlay.playButton = false;
			Resources.UnloadUnusedAssets();
		}
		
	}
	
	/// <summary>
	/// Unity calls this after a scene load with that scene's build index. Index 2 rebuilds the
	/// LevelSelect menu with Title, and index 3 starts the looping GameSound. Every index schedules
	/// PausePress one second later.
	/// </summary>
	void OnLevelWasLoaded (int iLevel)
	{
		if(iLevel == 2)
		{
			print ("curent interface " + generalScript.currentInterface);
			if(!GeneralScript.isPc){
				AdvertisementManager.CloseBannerAds();
			}
			GameObject cameraObj = GameObject.Find("Main Camera");
			// The ButtonsManager on this object, not the one on GeneralScript, receives the new
			// scene's Main Camera. The same cameraObj is reused below to reset the pose.
			buttonManager.setCamera(cameraObj);
			Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
			if(!GeneralScript.isPc){
				ButtonsManager.interfataDeschisa = true;
				// Evaluated as (... && numeMenuPress == "withoutAD") || hitMenu, since && binds
				// tighter than ||. A true hitMenu alone is enough to remove AdsBg(Clone) and clear
				// interfataDeschisa.
				if(LevelManager.numeMenuPress != "menuFromWin" && LevelManager.numeMenuPress != "menuFromLost"
				   && LevelManager.numeMenuPress == "withoutAD" || LevelManager.hitMenu)
				{
                    print("destroy adsbg");
					Destroy (GameObject.Find ("AdsBg(Clone)"));
					ButtonsManager.interfataDeschisa =false;
				}

			}else{
				print ("s-a facut interfata deschisa");
				ButtonsManager.interfataDeschisa = false;
			}
			generalScript.currentInterface = "LevelSelect";
			Instantiate(Resources.Load("Title"));

			GameObject levelSelect = (GameObject)Instantiate(Resources.Load("LevelSelect"));
			levelSelect.transform.parent = GameObject.Find("Main Camera").transform;
			levelSelect.transform.localPosition = new Vector3(0,0,10);
			levelSelect.transform.localEulerAngles = Vector3.zero;	

			cameraObj.transform.position = Vector3.zero;
			cameraObj.transform.rotation = Quaternion.identity;;

			GameObject.Find("Main CameraAll").GetComponent<SmoothFollowTitle>().enabled = true;
            GameObject.Find ("Main CameraAll").GetComponent<CameraRotate>().enabled = false;
			Invoke ("showTitle", 2.0f);
		} 
		else if(iLevel == 3)
		{
			print ("FZSSFIO");
			// The music is started first and then stopped at once when stopMusic is 1.
			soundManager.AddLoopSound("GameSound", true, 1f, true);
			
			if(generalPlay.stopMusic == 1)
			{
                soundManager.stopLoopSounds();
			}
		}
		Invoke ("PausePress", 1f);


	}
	
	/// <summary>
	/// Writes the three upgrade levels and totalCoinsForSpent from GeneralScript to PlayerPrefs
	/// under fixed keys.
	/// </summary>
	void SaveUpgrades()
	{
		PlayerPrefs.SetInt("caroserieUpgrade",  generalScript.caroserieUpgrade);
		PlayerPrefs.SetInt("motorUpgrade",  generalScript.motorUpgrade);
		PlayerPrefs.SetInt("rotiUpgrade",  generalScript.rotiUpgrade);
		PlayerPrefs.SetInt ("totalCoinsForSpent", generalScript.totalCoinsForSpent);
	}
	
	private void OnApplicationPause (bool stare)
	{
	}

	/// <summary>
	/// Clears pausePress one second after any scene load, so a later LoadingAnimationComplete no
	/// longer reloads Interfaces.
	/// </summary>
	void PausePress(){
		generalScript.pausePress = false;
	}
	
}
