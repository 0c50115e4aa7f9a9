/*
 * Turns touches on mobile and mouse clicks on PC into menu actions by casting a ray from the
 * current camera into one collider layer and branching on the name of the collider that was hit.
 * Most handlers play a click sound, then open or close an overlay prefab loaded from Resources and
 * parented to "Main Camera", and set the static interfataDeschisa flag to match. The Escape
 * handling reads that flag so one overlay is not opened over another. Buying an upgrade takes two
 * taps: a part button records the chosen part in a private flag and shows a confirmation popup,
 * and YesBuy then spends the coins held on GeneralScript and raises that part's level. Mute state
 * lives in stopMusic and stopFx and is pushed to SoundManager, while share, ad and link buttons
 * hand work to other components and react to their events.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start looks up SoundManager, GeneralScript and FbFunctions on this same GameObject, and scene
/// objects named "Main CameraAll" and "Main Camera", so all of them must exist when it runs; on
/// mobile an "AdvertisementManager" object is needed too.
/// </summary>
public class ButtonsManager : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared across instances and keeps its value between screens; it is set true
	/// when this class opens an exit screen, loading overlay, buy popup, audio menu or stats menu,
	/// and set false by the matching close button.
	/// </summary>
	public static bool interfataDeschisa = false;
	
	GameObject audioMenu;
	[HideInInspector]
	public string buttonPress;
	[HideInInspector]
	public bool playButton;
	[HideInInspector]
	public bool stopAll;
	[HideInInspector]		
	public int stopFx;
	[HideInInspector]
	public int stopMusic;
	/// <summary>
	/// The title panels are cached when hidden because GameObject.Find cannot return inactive
	/// objects, so these references are the only way OkSound, OkStats and No can show the panels
	/// again.
	/// </summary>
	GameObject titleAlignLeft;
	GameObject titleAlignRight;
	[HideInInspector]
	public GameObject pauseMenu;
	[HideInInspector]
	public GameObject audioInterface;
	GameObject statsInterface;
	/// <summary>
	/// The four audio toggle buttons are looked up each time the audio menu opens; the Stop and
	/// Play handlers then swap them through these references.
	/// </summary>
	GameObject musicButonStop;
	GameObject fxButonStop;
	GameObject musicButonPlay;
	GameObject fxButonPlay;
	GameObject rollOver;
	GameObject exitScreen;
	GameObject popUpBuy;
	GameObject mainCamera;
	[HideInInspector]
	public static bool finishVideo;
	[HideInInspector]
	public static bool shareScore;
	
	SoundManager soundManager;
	GeneralScript generalScript;
	AdvertisementManager adsManager;
	LevelManager levelManager;
	UpgradeBodykit  scriptBodykit;
	UpgradeEngine 	scriptEngine;
	UpgradeWheels 	scriptWheels;
	FbFunctions FbFunctionsRef;
	CameraAnimationUpgrade cameraAnimation;
	
	/// <summary>
	/// Between a part button and YesBuy or NoBuy, one of these flags records which part the open
	/// popup is selling, so YesBuy knows which price array and level counter to use.
	/// </summary>
	bool boolEngine;
	bool boolFuel;
	bool boolWheels;
	bool boolBodykit;	
	/// <summary>
	/// Screen position where the current touch began; on release it is compared with the end
	/// position to tell a tap from a drag.
	/// </summary>
	Vector2 pozitieInitiala;
	/// <summary>
	/// Host of the page the web build runs in, taken from Application.absoluteURL and sent as a
	/// query parameter on outbound links.
	/// </summary>
	string url;
	
	
	/// <summary>
	/// A field initializer in C# cannot reach instance members, so this listener can only touch
	/// static state, which is why the reward is signalled through the static finishVideo.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener listenerReward = delegate(string adState, string adTag)
	{
		if (adState.Equals("incentivized_result_complete")) {
			// the user has watched the entire video and should be given a reward
			Debug.Log("Give me the reward!!!");
			finishVideo = true;
		}
	};
	
	/// <summary>
	/// Replaces the camera that rays are cast from; Start already sets it to "Main Camera", so this
	/// only matters when another camera takes over the view.
	/// </summary>
	public void setCamera(GameObject newCamera)
	{
		mainCamera = newCamera;
	}
	
	// Use this for initialization
	void Start () {
		// Subscribed once when the component starts and not removed in this class, so every
		// successful post shows the confirmation popup.
		TwitterSNSAgent.OnMessagePosted += ShowConfirmPopup;


		soundManager = gameObject.GetComponent<SoundManager>();
		generalScript = gameObject.GetComponent<GeneralScript>();
		// Kept so every button can be ignored while cameraInAnimation is true; YesBuy looks it up
		// again before moving the camera.
		cameraAnimation = GameObject.Find("Main CameraAll").GetComponent<CameraAnimationUpgrade>();
		mainCamera = GameObject.Find("Main Camera");
		FbFunctionsRef = gameObject.GetComponent<FbFunctions>();
		// The ads manager is only looked up off PC, and CountdownAds only uses it under the same
		// check, so on PC the field stays null without being read.
		if (!GeneralScript.isPc) {
			adsManager = GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>();
		
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is also what Unity reports for the Android back button, so this block gives the
		// back key its meaning on each screen.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			
			
			//quit application
			if (gameObject.GetComponent<GeneralScript>().currentInterface == "TitleScreen" || gameObject.GetComponent<GeneralScript>().currentInterface == "TitleScreen(Clone)") {
				// The exit prompt opens only when no other overlay is open and only off PC; on PC,
				// Escape on the title screen does nothing.
				if (!interfataDeschisa && !GeneralScript.isPc) {
					exitScreen = Instantiate(Resources.Load("ExitScreen")) as GameObject;
					// The exit screen sits one unit in front of the camera with no local rotation,
					// so it faces the view whatever the camera's orientation.
					exitScreen.transform.parent = GameObject.Find("Main Camera").transform;
					exitScreen.transform.localPosition = new Vector3(0f, 0f, 1f);
					exitScreen.transform.localEulerAngles = Vector3.zero;
					// Hiding the side panels keeps their colliders from taking taps meant for the
					// exit prompt; the references are kept so No can show them again.
					titleAlignLeft = GameObject.Find("Left");
					titleAlignLeft.SetActive(false);
					titleAlignRight = GameObject.Find("Right");
					titleAlignRight.SetActive(false);
					interfataDeschisa = true;
				}
				
				
			}
			if (gameObject.GetComponent<GeneralScript>().currentInterface == "LevelSelect" || gameObject.GetComponent<GeneralScript>().currentInterface == "LevelSelect(Clone)") {
				if (!interfataDeschisa) {
					// Does the same as tapping a back button: buttonPress becomes "Back" and the
					// loading overlay appears, and raising the flag stops a held or repeated
					// Escape from stacking more overlays.
					buttonPress = "Back";
					GameObject go =(GameObject) Instantiate(Resources.Load("Loading"));
					go.transform.parent = GameObject.Find("Main Camera").transform;
					go.transform.localPosition = new Vector3(0f, 0f, 0.4f);
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.localScale = new Vector3(0.064f, 0.06f, 0.06f);
					interfataDeschisa = true;
				}
				
			}
			if (gameObject.GetComponent<GeneralScript>().currentInterface == "Upgrade" || gameObject.GetComponent<GeneralScript>().currentInterface == "Upgrade(Clone)") {
				if (!interfataDeschisa) {
					buttonPress = "Back";
					GameObject go =(GameObject) Instantiate(Resources.Load("Loading"));
					go.transform.parent = GameObject.Find("Main Camera").transform;
					go.transform.localPosition = new Vector3(0f, 0f, 0.4f);
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.localScale = new Vector3(0.064f, 0.06f, 0.06f);
					interfataDeschisa = true;
				}
			}
			
			
		}
		
		if (!GeneralScript.isPc) {
			// Only the first touch is read, so a second finger on the screen is ignored.
			if (Input.touchCount > 0) {
				Touch t = Input.GetTouch(0);
				RaycastHit hit;
				Ray ray = mainCamera.camera.ScreenPointToRay(t.position);
				// The mask 1 << 12 lets the ray hit only colliders on layer 12; touches that miss
				// that layer are ignored completely, and their start position is not recorded
				// either.
				if (Physics.Raycast(ray, out hit,  Mathf.Infinity, 1 << 12)) {
					if (Input.GetTouch(0).phase == TouchPhase.Began) {
						pozitieInitiala = t.position;
					}	
					// A release counts as a tap only if the finger moved less than 30 pixels since
					// it touched down; for example, a start at (100, 200) and an end at (110, 215)
					// are about 18 pixels apart, which counts, while a 40-pixel swipe does not.
					if (Input.GetTouch(0).phase == TouchPhase.Ended && Vector2.Distance(pozitieInitiala , t.position) < 30) {
						// IndexOf returns -1 when there is no underscore, so the +1 makes
						// Substring start at 0 and keep the whole name; a name of the form
						// "prefix_Back" gives "Back".
						buttonPress = hit.collider.name.Substring(hit.collider.name.IndexOf("_") + 1);
						if (hit.collider.name.Contains("play")) {
							playButton = true;
						}
						// Names containing "play" or an underscore count as buttons that change
						// the screen, and those get the loading overlay.
						if (hit.collider.name.Contains("play") || hit.collider.name.Contains("_")) {
							// The "loading" collider and taps during a camera animation are
							// skipped, so the overlay is not stacked or shown mid-transition;
							// closecongra_btn changes no screen, so it brings no overlay either.
							if (hit.collider.name != "loading" && hit.collider.name != "closecongra_btn" && !cameraAnimation.cameraInAnimation) {
								// When effects are muted the click sound is added and then stopped
								// at once, so muting silences the click as well; every handler
								// below repeats this pair.
								GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
								if (stopFx == 1) {
									GeneralScript.soundManagerRef.stopFxSounds();
								}
								GameObject go =(GameObject) Instantiate(Resources.Load("Loading"));
								go.transform.parent = GameObject.Find("Main Camera").transform;
								go.transform.localPosition = new Vector3(0f, 0f, 0.4f);
								go.transform.localEulerAngles = Vector3.zero;
								go.transform.localScale = new Vector3(0.064f, 0.06f, 0.06f);
							}
						}
						
						//All Buttons
						
						
						//From TitleScreen
						//Upgrades
						
						if (hit.collider.name == "Engine" && generalScript.motorUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.enginePriceArray[generalScript.motorUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							// Setting the flag before the popup appears is what lets YesBuy know
							// that the engine is the part being bought.
							boolEngine = true;
							popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
							popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
							popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
							interfataDeschisa = true;
						}
						
						
						if (hit.collider.name == "WheelsUp" && generalScript.rotiUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.wheelsPriceArray[generalScript.rotiUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							boolWheels = true;
							popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
							popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
							popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
							interfataDeschisa = true;
						}
						
						if (hit.collider.name == "Bodykit" && generalScript.caroserieUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.bodykitPriceArray[generalScript.caroserieUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							boolBodykit = true;
							popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
							popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
							popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
							interfataDeschisa = true;
						}
						
						
						
						// All four part flags are cleared, whichever one was set, so a later
						// YesBuy cannot charge for a cancelled choice.
						if (hit.collider.name == "NoBuy") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Destroy(GameObject.Find("PopUpBuy(Clone)"));
							boolBodykit = false;
							boolEngine = false;
							boolFuel = false;
							boolWheels = false;
							interfataDeschisa = false;
						}
						// The three part checks run one after another, but only the flag set by
						// the last part button is normally true, so at most one purchase happens
						// per tap.
						if (hit.collider.name == "YesBuy") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							cameraAnimation = GameObject.Find("Main CameraAll").GetComponent<CameraAnimationUpgrade>();
							if (boolBodykit) {
								// The price is read at level + 1 before the level goes up, so the
								// charge matches what the part button checked; for example, at
								// caroserieUpgrade 0 the cost is bodykitPriceArray[1] and the
								// level becomes 1.
								generalScript.totalCoinsForSpent -= generalScript.bodykitPriceArray[generalScript.caroserieUpgrade + 1];
								generalScript.caroserieUpgrade += 1;
								// The part name passed here tells the camera animation which view
								// to return to after the purchase.
								cameraAnimation.setCameraDefaultRotation("Caroserie");
								boolBodykit = false;
								Destroy(GameObject.Find("PopUpBuy(Clone)"));
								interfataDeschisa = false;
							}
							if (boolEngine) {
								generalScript.totalCoinsForSpent -= generalScript.enginePriceArray[generalScript.motorUpgrade + 1];
								generalScript.motorUpgrade += 1;
								cameraAnimation.setCameraDefaultRotation("Motor");
								boolEngine = false;
								Destroy(GameObject.Find("PopUpBuy(Clone)"));
								interfataDeschisa = false;
							}
							if (boolWheels) {
								generalScript.totalCoinsForSpent -= generalScript.wheelsPriceArray[generalScript.rotiUpgrade + 1];
								generalScript.rotiUpgrade += 1;
								cameraAnimation.setCameraDefaultRotation("Roata");
								boolWheels = false;
								Destroy(GameObject.Find("PopUpBuy(Clone)"));
								interfataDeschisa = false;
							}
						}
						
						// Setting firstTime to 0 on GeneralScript marks the intro as seen; the
						// flag is cleared because the intro counts as an open overlay.
						if (hit.collider.name == "CloseIntro") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Destroy(GameObject.Find("Intro(Clone)"));
							generalScript.firstTime = 0;
							interfataDeschisa = false;
						}
						
						// Uses the button references found when the audio menu was last opened, so
						// this only works while that menu is showing.
						if (hit.collider.name == "StopMusic") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							stopMusic = 1;
							soundManager.stopLoopSounds();
							
							musicButonStop.SetActive(false);
							musicButonPlay.SetActive(true);
						}
						
						
						
						// The click plays before the mute because stopFx is still 0 at that point;
						// engine sounds and effects are then stopped together.
						if (hit.collider.name == "StopFx") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							fxButonStop.SetActive(false);
							fxButonPlay.SetActive(true);
							stopFx = 1;
							soundManager.stopEngineSounds();
							soundManager.stopFxSounds();
						}
						
						// Music is resumed through SoundManager, and the button swap mirrors
						// StopMusic.
						if (hit.collider.name == "PlayMusic") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							musicButonStop.SetActive(true);
							musicButonPlay.SetActive(false);
							stopMusic = 0;
							soundManager.playLoopSounds();
						}
						
						// Unmuting restarts engine sounds as well as effects, because StopFx
						// stopped both.
						if (hit.collider.name == "PlayFx") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							fxButonStop.SetActive(true);
							fxButonPlay.SetActive(false);
							stopFx = 0;
							soundManager.playEngineSounds();
							soundManager.playFxSounds();
						}
						
						// In a level the audio menu replaces the pause menu; on any other screen
						// it hides the title's side panels. OkSound restores whichever one was
						// hidden.
						if (hit.collider.name == "OptionsButton") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							audioInterface = Instantiate(Resources.Load("AudioMenu")) as GameObject;
							if (gameObject.GetComponent<GeneralScript>().currentInterface == "Level") {
								audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
								audioInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
								audioInterface.transform.localRotation = new Quaternion(0f,0f,0f,0f);
								pauseMenu = GameObject.Find("PauseMenu");
								pauseMenu.SetActive(false);
								
							}else {
								audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
								audioInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
								audioInterface.transform.localRotation = new Quaternion(0f,0f,0f,0f);
								titleAlignLeft = GameObject.Find("Left");
								titleAlignLeft.SetActive(false);
								titleAlignRight = GameObject.Find("Right");
								titleAlignRight.SetActive(false);
							}
								
							// All four buttons are found before any of them is deactivated,
							// because GameObject.Find would miss one that is already inactive.
							interfataDeschisa = true;
							musicButonStop = GameObject.Find("StopMusic");
							fxButonStop = GameObject.Find("StopFx");
							
							musicButonPlay = GameObject.Find("PlayMusic");
							fxButonPlay = GameObject.Find("PlayFx");
							
							// The buttons show the saved mute state, so the menu opens in the same
							// state it was left in.
							if (stopMusic == 1) {
								musicButonStop.SetActive(false);
								musicButonPlay.SetActive(true);
							}else {
								musicButonStop.SetActive(true);
								musicButonPlay.SetActive(false);
							}
							
							if (stopFx == 1) {
								fxButonStop.SetActive(false);
								fxButonPlay.SetActive(true);
							}else {
								fxButonStop.SetActive(true);
								fxButonPlay.SetActive(false);
							}
						}
						
						// The same currentInterface check as OptionsButton decides what to
						// restore, so the interface must not change while the audio menu is open.
						if (hit.collider.name == "OkSound") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Destroy(GameObject.Find("AudioMenu(Clone)"));
							if (gameObject.GetComponent<GeneralScript>().currentInterface == "Level") {
								pauseMenu.SetActive(true);
							}else {
								titleAlignLeft.SetActive(true);
								titleAlignRight.SetActive(true);
							}
							interfataDeschisa = false;
						}
						
						// The stats menu hides the title's side panels in the same way as the exit
						// screen, and OkStats shows them again.
						if (hit.collider.name == "StatsButton") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							statsInterface = Instantiate(Resources.Load("StatsMenu")) as GameObject;
							statsInterface.transform.parent = GameObject.Find("Main Camera").transform;
							statsInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							statsInterface.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
							titleAlignLeft = GameObject.Find("Left");
							titleAlignLeft.SetActive(false);
							titleAlignRight = GameObject.Find("Right");
							titleAlignRight.SetActive(false);
							
							interfataDeschisa = true;	
							
						}
						
						if (hit.collider.name == "OkStats") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Destroy(GameObject.Find("StatsMenu(Clone)"));
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							interfataDeschisa = false;
						}
						
						
						// The handlers are added on every tap, and ShareSuccess or
						// ErrorOnFacebookCall removes them when the share finishes.
						if (hit.collider.name == "ShareStats") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							shareScore = true;
							FbFunctionsRef.CallFBFeed();
							FbEvents.onShareSuccess += ShareSuccess;
							FbEvents.onErrorMessage += ErrorOnFacebookCall;
						
							
						}
						
						// Closes the exit prompt that Escape opened and brings back the panels it
						// hid.
						if (hit.collider.name == "No") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Destroy(GameObject.Find("ExitScreen(Clone)"));
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							interfataDeschisa = false;
						}
						
						// Application.Quit ends the player on a device and has no effect in the
						// editor.
						if (hit.collider.name == "Yes") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							Application.Quit();
						}
						
						// Starts a feed share through FbFunctions and listens for its result in
						// the same way as the stats share, but leaves shareScore as it is.
						if (hit.collider.name == "FacebookBtn") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							
							FbFunctionsRef.CallFBFeed();
							FbEvents.onShareSuccess += ShareSuccess;
							FbEvents.onErrorMessage += ErrorOnFacebookCall;
						}
						
						
						// The rewarded ad is shown first and its listener attached second;
						// listenerReward sets finishVideo once the ad reports a complete view.
						if (hit.collider.name == "GetFreeCoins") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							
							HZIncentivizedAd.show("default");
							
							// set the AdDisplayListener to the listener method referenced above
							HZIncentivizedAd.setDisplayListener(listenerReward);
						}
						
						
						// A successful post raises the event subscribed in Start, which shows
						// ShowConfirmPopup.
						if (hit.collider.name == "TwitterBtn") {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							
							TwitterSNS.Instance().PostMessage("Check out the endless off-road racing paths as you download and play Truck Attack", "https://play.google.com/store/apps/details?id=com.torlevik.truckattack");
						}
					}
				}
			}
		}else {
			RaycastHit hit;
			// The ray is cast every frame, but nothing happens unless the mouse button is released
			// over layer 12.
			Ray mouseRay = mainCamera.camera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast(mouseRay, out hit, Mathf.Infinity, 1 << 12)) {
				// Acts on the release of Fire1, with no drag threshold as in the touch branch.
				if (Input.GetButtonUp("Fire1")) {
					// Unlike the touch branch, hitting the loading collider leaves buttonPress
					// unchanged.
					if (hit.collider.name != "loading") {
						buttonPress = hit.collider.name.Substring(hit.collider.name.IndexOf("_") + 1);
					}
					if (hit.collider.name.Contains("play")) {
						playButton = true;
					}
					if (hit.collider.name.Contains("play") || hit.collider.name.Contains("_")) {
						// Only the loading collider and camera animation block the overlay here;
						// the touch branch also excludes closecongra_btn.
						if (hit.collider.name != "loading" && !cameraAnimation.cameraInAnimation) {
							GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
							if (stopFx == 1) {
								GeneralScript.soundManagerRef.stopFxSounds();
							}
							GameObject go =(GameObject) Instantiate(Resources.Load("Loading"));
							go.transform.parent = GameObject.Find("Main Camera").transform;
							go.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							go.transform.localEulerAngles = Vector3.zero;
							go.transform.localScale = new Vector3(0.064f, 0.06f, 0.06f);
						}
					}
					
					//All Buttons
					
					
					//From TitleScreen
					//Upgrades
					
					if (hit.collider.name == "Engine" && generalScript.motorUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.enginePriceArray[generalScript.motorUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						boolEngine = true;
						popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
						popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
						popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
						popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						interfataDeschisa = true;
					}
					
					
					if (hit.collider.name == "WheelsUp" && generalScript.rotiUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.wheelsPriceArray[generalScript.rotiUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						boolWheels = true;
						popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
						popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
						popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
						popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						interfataDeschisa = true;
					}
					
					if (hit.collider.name == "Bodykit" && generalScript.caroserieUpgrade < 5 && generalScript.totalCoinsForSpent >= generalScript.bodykitPriceArray[generalScript.caroserieUpgrade + 1] && !cameraAnimation.cameraInAnimation) {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						boolBodykit = true;
						popUpBuy = Instantiate(Resources.Load("PopUpBuy")) as GameObject;
						popUpBuy.transform.parent = GameObject.Find("Main Camera").transform;
						popUpBuy.transform.localPosition = new Vector3(0f, 0f, 0.4f);
						popUpBuy.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						interfataDeschisa = true;
					}
					
					
					
					if (hit.collider.name == "NoBuy") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Destroy(GameObject.Find("PopUpBuy(Clone)"));
						boolBodykit = false;
						boolEngine = false;
						boolFuel = false;
						boolWheels = false;
						interfataDeschisa = false;
					}
					// Same purchase steps as the touch branch: charge at level + 1, raise the
					// level, move the camera, close the popup.
					if (hit.collider.name == "YesBuy") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						cameraAnimation = GameObject.Find("Main CameraAll").GetComponent<CameraAnimationUpgrade>();
						if (boolBodykit) {
							generalScript.totalCoinsForSpent -= generalScript.bodykitPriceArray[generalScript.caroserieUpgrade + 1];
							generalScript.caroserieUpgrade += 1;
							cameraAnimation.setCameraDefaultRotation("Caroserie");
							boolBodykit = false;
							Destroy(GameObject.Find("PopUpBuy(Clone)"));
							interfataDeschisa = false;
						}
						if (boolEngine) {
							generalScript.totalCoinsForSpent -= generalScript.enginePriceArray[generalScript.motorUpgrade + 1];
							generalScript.motorUpgrade += 1;
							cameraAnimation.setCameraDefaultRotation("Motor");
							boolEngine = false;
							Destroy(GameObject.Find("PopUpBuy(Clone)"));
							interfataDeschisa = false;
						}
						if (boolWheels) {
							generalScript.totalCoinsForSpent -= generalScript.wheelsPriceArray[generalScript.rotiUpgrade + 1];
							generalScript.rotiUpgrade += 1;
							cameraAnimation.setCameraDefaultRotation("Roata");
							boolWheels = false;
							Destroy(GameObject.Find("PopUpBuy(Clone)"));
							interfataDeschisa = false;
						}
					}
					
					// The PC mute and unmute handlers below match the touch ones and rely on the
					// audio menu having been opened first.
					if (hit.collider.name == "StopMusic") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						stopMusic = 1;
						soundManager.stopLoopSounds();
						
						musicButonStop.SetActive(false);
						musicButonPlay.SetActive(true);
					}
					
					
					
					if (hit.collider.name == "StopFx") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						fxButonStop.SetActive(false);
						fxButonPlay.SetActive(true);
						stopFx = 1;
						soundManager.stopEngineSounds();
						soundManager.stopFxSounds();
					}
					
					if (hit.collider.name == "PlayMusic") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						musicButonStop.SetActive(true);
						musicButonPlay.SetActive(false);
						stopMusic = 0;
						soundManager.playLoopSounds();
					}
					
					if (hit.collider.name == "PlayFx") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						fxButonStop.SetActive(true);
						fxButonPlay.SetActive(false);
						stopFx = 0;
						soundManager.playEngineSounds();
						soundManager.playFxSounds();
					}
					
					// Marks the intro as seen and closes it, as in the touch branch.
					if (hit.collider.name == "CloseIntro") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Destroy(GameObject.Find("Intro(Clone)"));
						generalScript.firstTime = 0;
						interfataDeschisa = false;
					
						
					}
					
					// Opens the audio menu in the same way as the touch branch, including finding
					// all four buttons before hiding any of them.
					if (hit.collider.name == "OptionsButton") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						audioInterface = Instantiate(Resources.Load("AudioMenu")) as GameObject;
						if (gameObject.GetComponent<GeneralScript>().currentInterface == "Level") {
							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							audioInterface.transform.localRotation = new Quaternion(0f,0f,0f,0f);
							pauseMenu = GameObject.Find("PauseMenu");
							pauseMenu.SetActive(false);
							
						}else {
							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
							audioInterface.transform.localRotation = new Quaternion(0f,0f,0f,0f);
							titleAlignLeft = GameObject.Find("Left");
							titleAlignLeft.SetActive(false);
							titleAlignRight = GameObject.Find("Right");
							titleAlignRight.SetActive(false);
						}
							
						interfataDeschisa = true;
						musicButonStop = GameObject.Find("StopMusic");
						fxButonStop = GameObject.Find("StopFx");
						
						musicButonPlay = GameObject.Find("PlayMusic");
						fxButonPlay = GameObject.Find("PlayFx");
						
						if (stopMusic == 1) {
							musicButonStop.SetActive(false);
							musicButonPlay.SetActive(true);
						}else {
							musicButonStop.SetActive(true);
							musicButonPlay.SetActive(false);
						}
						
						if (stopFx == 1) {
							fxButonStop.SetActive(false);
							fxButonPlay.SetActive(true);
						}else {
							fxButonStop.SetActive(true);
							fxButonPlay.SetActive(false);
						}
					}
					
					if (hit.collider.name == "OkSound") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Destroy(GameObject.Find("AudioMenu(Clone)"));
						if (gameObject.GetComponent<GeneralScript>().currentInterface == "Level") {
							pauseMenu.SetActive(true);
						}else {
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
						}
						interfataDeschisa = false;
					}
					
					if (hit.collider.name == "StatsButton") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						statsInterface = Instantiate(Resources.Load("StatsMenu")) as GameObject;
						statsInterface.transform.parent = GameObject.Find("Main Camera").transform;
						statsInterface.transform.localPosition = new Vector3(0f, 0f, 0.4f);
						statsInterface.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						titleAlignLeft = GameObject.Find("Left");
						titleAlignLeft.SetActive(false);
						titleAlignRight = GameObject.Find("Right");
						titleAlignRight.SetActive(false);
						
						interfataDeschisa = true;	
						
					}
					
					if (hit.collider.name == "OkStats") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Destroy(GameObject.Find("StatsMenu(Clone)"));
						titleAlignLeft.SetActive(true);
						titleAlignRight.SetActive(true);
						interfataDeschisa = false;
					}
					
					
					// Same share flow as the touch branch; the result handlers remove their own
					// subscriptions.
					if (hit.collider.name == "ShareStats") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						shareScore = true;
						FbFunctionsRef.CallFBFeed();
						FbEvents.onShareSuccess += ShareSuccess;
						FbEvents.onErrorMessage += ErrorOnFacebookCall;
						
					}
					
					if (hit.collider.name == "No") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Destroy(GameObject.Find("ExitScreen(Clone)"));
						titleAlignLeft.SetActive(true);
						titleAlignRight.SetActive(true);
						interfataDeschisa = false;
					}
					
					if (hit.collider.name == "Yes") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						Application.Quit();
					}
					
					// In the web build this button moves the page to a fixed address; the host
					// stored in url is not part of this link.
					if (hit.collider.name == "FacebookBtn") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
												
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}
						


						// ExternalEval runs this JavaScript in the page that hosts the player, so
						// the parent frame leaves the game.
						Application.ExternalEval("parent.location.href='https://www.facebook.com/NorlafenGames'");
						
						GA.API.Design.NewEvent("Facebook:Title");
					}
					
					
					if (hit.collider.name == "TwitterBtn") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}
						
						
						Application.ExternalEval("parent.location.href='https://twitter.com/mTorleVik'");
						GA.API.Design.NewEvent("Twitter:Title");
					}
					
					// Same rewarded-ad flow as the touch branch.
					if (hit.collider.name == "GetFreeCoins") {
						GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1f);
						if (stopFx == 1) {
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						
						HZIncentivizedAd.show("default");
						
						// set the AdDisplayListener to the listener method referenced above
						HZIncentivizedAd.setDisplayListener(listenerReward);
					}
					
					// The host found above goes into utm_source so the landing page can tell which
					// site embedded the game.
					if (hit.collider.name == "MoreGamesTitle") {
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}

						
						// The ?? turns a null url into an empty string, and EscapeDataString
						// encodes characters such as & so the host cannot break the query string.
						Application.ExternalEval("parent.location.href='http://www.norlafen.example/?utm_source=" + System.Uri.EscapeDataString(url ?? string.Empty) + "&utm_medium=MoreGames-Title&utm_campaign=Truck-Attack'");
						GA.API.Design.NewEvent("MoreGames:Title");
					}
					
					// Works like MoreGamesTitle except for utm_medium and the event name, which
					// tell the screens apart.
					if (hit.collider.name == "MoreGamesLevelSelect") {
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}

						
						Application.ExternalEval("parent.location.href='http://www.norlafen.example/?utm_source=" + System.Uri.EscapeDataString(url ?? string.Empty) + "&utm_medium=MoreGames-LevelSelect&utm_campaign=Truck-Attack'");
						GA.API.Design.NewEvent("MoreGames:LevelSelect");
					}
					
					// Same link as the other "more games" buttons, tagged as coming from the
					// upgrades screen.
					if (hit.collider.name == "MoreGamesUpgrades") {
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}

						
						Application.ExternalEval("parent.location.href='http://www.norlafen.example/?utm_source=" + System.Uri.EscapeDataString(url ?? string.Empty) + "&utm_medium=MoreGames-Upgrades&utm_campaign=Truck-Attack'");
						GA.API.Design.NewEvent("MoreGames:Upgrades");
					}
					
					// Same link again, tagged as coming from inside a level.
					if (hit.collider.name == "MoreGamesInGame") {
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}

						
						Application.ExternalEval("parent.location.href='http://www.norlafen.example/?utm_source=" + System.Uri.EscapeDataString(url ?? string.Empty) + "&utm_medium=MoreGames-InGame&utm_campaign=Truck-Attack'");
						GA.API.Design.NewEvent("MoreGames:InGame");
					}
					// Opens the store page in the parent frame; the url computed here is not used
					// in the link.
					if (hit.collider.name == "GooglePlay") {
						
							try {
  								url = Application.absoluteURL.Split('/')[2].Replace("www.",string.Empty);
							} catch {
  								url = Application.absoluteURL;
							}

							Application.ExternalEval("parent.location.href='https://play.google.com/store/apps/details?id=com.torlevik.truckattack'");
						GA.API.Design.NewEvent("Hit:Google Play");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only the success handler is removed here, so the error handler added with it stays
	/// subscribed until an error arrives.
	/// </summary>
	void ShareSuccess ()
	{
		FbEvents.onShareSuccess -= ShareSuccess;
		// Appends to the static log on FbFunctions, so messages from earlier shares remain above
		// it.
		FbFunctions.logMessage += "\n\n Share Success";
		GA.API.Design.NewEvent("FB: Succes");
	}
	
	/// <summary>
	/// An error ends the share, so both handlers are removed; the message from the event is added
	/// to the log after the fixed text.
	/// </summary>
	void ErrorOnFacebookCall (string message)
	{
		FbFunctions.logMessage += "\n\n Error on facebook call";
		FbFunctions.logMessage = FbFunctions.logMessage + "\n " + message;
		FbEvents.onShareSuccess -= ShareSuccess;
		FbEvents.onErrorMessage -= ErrorOnFacebookCall;
		GA.API.Design.NewEvent("FB: Error");
	}
	
	/// <summary>
	/// Called when a Twitter post went through; no button closes the popup, so it goes by itself.
	/// </summary>
	void ShowConfirmPopup ()
	{
		// Placed 0.4 units in front of the camera like the other overlays, but it does not change
		// interfataDeschisa, so buttons keep working while it shows.
		GameObject confirmPopup = Instantiate(Resources.Load("ConfirmPopup")) as GameObject;
		confirmPopup.transform.parent = GameObject.Find("Main Camera").transform;
		confirmPopup.transform.localPosition = new Vector3(0f, 0f, 0.4f);
		confirmPopup.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		// The two-second delay given to Destroy is the popup's whole lifetime.
		Destroy(confirmPopup, 2f);
	}
	
	/// <summary>
	/// Finds the upgrade components under the same object names the buy buttons use, so it can only
	/// run while the upgrade screen's objects are active; otherwise Find returns null and the calls
	/// below throw.
	/// </summary>
	public void SetUpgrades()
	{
		scriptBodykit = GameObject.Find("Bodykit").GetComponent<UpgradeBodykit>();
		scriptEngine = GameObject.Find("Engine").GetComponent<UpgradeEngine>();
		scriptWheels = GameObject.Find("WheelsUp").GetComponent<UpgradeWheels>();
		
		scriptBodykit.setUpgradeBodykit();
		scriptEngine.setUpgradeMotor();
		scriptWheels.setUpgradeWheels();
	}
	
	//forwards countdowns
	
	public IEnumerator CountdownAds() {
		// Public coroutine that has to be started through StartCoroutine; it waits one second
		// before checking the ad state.
		yield return new WaitForSeconds(1f);
		// The menu music starts only once the full-screen ad has closed and no banner is showing,
		// and only on the title screen.
		if (AdvertisementManager.fullAdClose && !AdvertisementManager.showBannerAdd) {
			if (generalScript.currentInterface == "TitleScreen" || generalScript.currentInterface == "TitleScreen(Clone)") {
				soundManager.AddLoopSound("MenuSound", true, 1f, true);
				
				
				// The loop is started and then stopped again when music is muted, so the mute
				// setting wins over the automatic start.
				if (stopMusic == 1) {
					soundManager.stopLoopSounds();
				}
				
				// Banners are requested only off PC, the only case where Start set adsManager.
				if (!GeneralScript.isPc) {
					adsManager.ShowBannerAds(AdmobAd.bannerInterfaces, AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Center, 0, 0);
				}
			}
		}
	}
	
	void OnLevelWasLoaded(int iLevel){
		
	}
}
