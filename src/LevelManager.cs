/*
 * Runs one race level in a Unity scene. Start clears the static race state, spawns the bot for the
 * level and caches the HUD objects. Update drives the countdown, refreshes the distance and damage
 * text, places distance signs and the finish when the terrain code raises its flags, and reads
 * menu buttons. The race ends in checkGameEnd once the car or the bot passes the level's race
 * length, and the win or lost screen follows one second later. Pausing works through
 * Time.timeScale, and leaving goes through the static goToSelectLevel, which may show an ad.
 * Progress lives in GeneralScript statics and reaches PlayerPrefs through SaveValues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{
	/// <summary>
	/// Highest level index. The three per-level arrays below have 31 entries, indices 0 to 30, so
	/// nivelCurent indexes them directly.
	/// </summary>
	public static  int nrLevels=30;
	public static int nivelCurent;
	public static int lumeCurent;
	/// <summary>
	/// Index of the next distance sign into arrayDistanta and materialDistanta. It is reset to 1 in
	/// reseteazaVariabileStatice and raised after each sign, so signs land at 300, then 500, then
	/// 800, and so on.
	/// </summary>
	public static int currentSemn=1;
	private GameObject CountdownText;
	private GameObject pauseMenu;
	private GameObject pauseButton;
	private GameObject controlsLeft;
	private GameObject controlsRight;
	private GameObject soundGeneral;
	private GameObject girl;
	private ButtonsManager buttonsManager;
	[HideInInspector] public bool startGame = false ;
	[HideInInspector]public  bool startTheGame = false;
	[HideInInspector] public bool paused = false;
	[HideInInspector] public bool gameStart = false;
	[HideInInspector] public bool accPress = false;
	[HideInInspector] public int coins = 0;
	private Vector3[] masiniPosition;
	private Quaternion[] masiniRotation;
	private TimeManager timeManager;
	private bool continueGame=false;
	private bool enableEscape = false;
	private bool destroyStart;
	private GameObject audioMenu;
	private TerrainDisplayer terrainDislplayer;
	public static GeneralScript generalScript;
	private bool semnGenerat=false;
	private bool WinLost = false;
	public static bool playerWin=false;
	public static bool botWin=false;
	public static bool gofromLevel = false;
	public static bool cursaStart=false;
	public bool startRace=false;
	private bool emptyFuel=false;
	public float[] fuelTank;
	private float averageFPS=0f;
	
	private float tempDistanta=0f;
	private float tempScaleFuelX;
	/// <summary>
	/// Set by goToSelectLevel to menuFromWin, menuFromLost or withoutAD, depending on whether an ad
	/// was shown.
	/// </summary>
	public static string numeMenuPress;
	public static bool hitMenu = false;
	private GameObject masina;
	private GameObject baraFuel;
	private GameObject distantaText;
	private GameObject coinsText;
	private GameObject damageText;
	private GameObject timeLeftText;
	private GameObject coinsFinal;
	private GameObject distanceFinal;
	private GameObject mesajFinal;
	/// <summary>
	/// Set while an overlay such as Loading, the win screen or the lost screen is up; Escape and
	/// the focus pause are ignored while it is true.
	/// </summary>
	public static bool interfataDeschisa;
	public static float[] arrayDistanta=new float[]{ 0, 300 ,500, 800 , 1300 , 2000, 2500, 3000,4000,5000,8000};
	/// <summary>
	/// Race length per level; checkGameEnd and the finish prefab both use it. Level 10, for
	/// example, ends at 1000.
	/// </summary>
	public static float[] distantaLevel=new float[]{0,600, 600 ,600 , 700 , 700, 700,800,800,800,1000,600, 600 ,600 , 700 , 700, 700,800,800,800,1000,600, 600 ,600 , 700 , 700, 700,800,800,800,1000};
	/// <summary>
	/// Bot prefab number per level, appended to Bots/Bot in Start; level 3 loads Bots/Bot4.
	/// </summary>
	public static int[] BotKeeper=new int[] { 0,1,3,4,6,8,2,7,9,5,10,2,4,6,8,1,3,10,5,7,9,5,7,1,3,9,2,10,4,6,8};
	public Material[] materialDistanta;
	public static bool playLoading=false;
	[HideInInspector] public bool startGameIntro = true;

	private GameObject bot;

	void Awake()
	{
		// Looked up in Awake, before any Start runs, because Update, getInputs and
		// OnApplicationPause read it.
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		buttonsManager.setCamera(GameObject.Find("Main Camera"));
	}
	// Use this for initialization
	void Start () 
	{
		// Static fields outlive scene loads, so the race flags are cleared here for every new
		// level.
		hitMenu=false;
		cursaStart = false;
		startGame=false;
		WinLost = false;
		playerWin = false;
		botWin = false;
		gofromLevel = false;
		nivelCurent = LevelSelectManager.currentlevel;
		lumeCurent =LevelSelectManager.currentworld;
		
		// The bot comes from BotKeeper and is parented under the scene object named Bot. Update
		// and checkGameEnd compare its x position with the car's.
		bot = (GameObject) Instantiate(Resources.Load("Bots/Bot"+ BotKeeper[nivelCurent]));
		bot.transform.parent = GameObject.Find("Bot").transform;
		GameObject pMesh = GameObject.Find("PlayerStartMesh");
		GameObject bMesh = GameObject.Find("BotStartMesh");
		// Road material for both start meshes goes by level band: above 20 gets Drum3, 11 to 20
		// gets Drum2, 1 to 10 gets Drum1, and level 0 keeps the scene material. Level 15 gets
		// Drum2.
		if (nivelCurent > 20)
		{
			Material material =(Material) Resources.Load("Drumuri/Drum3",typeof(Material));
			pMesh.renderer.material = material;
			bMesh.renderer.material = material;
		}
		else if (nivelCurent > 10){
			Material material =(Material) Resources.Load("Drumuri/Drum2",typeof(Material));
			pMesh.renderer.material = material;
			bMesh.renderer.material = material;
		}
		else if (nivelCurent > 0){
			Material material =(Material) Resources.Load("Drumuri/Drum1",typeof(Material));
			pMesh.renderer.material = material;
			bMesh.renderer.material = material;
		}
		
		// Makes the next Update start the countdown, unless the intro is due.
		startTheGame= true;
		CarController.destroyCar = false;
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		terrainDislplayer = GameObject.Find("Endless 2D Terrain").GetComponent<TerrainDisplayer>();
		
		averageFPS=0f;
		
		masina = GameObject.Find("MainCar");
		
		CountdownText = GameObject.Find("Countdown");
		  CountdownText.SetActive(false);
		timeManager = gameObject.GetComponent<TimeManager>();
		
		pauseMenu = GameObject.Find("PauseMenu");
		pauseButton = GameObject.Find("Pause");
		baraFuel =  GameObject.Find("baraFuel");
		pauseButton.SetActive(false);
		controlsLeft = GameObject.Find("AlignLeft");
		controlsRight = GameObject.Find("AlignRight");
		
		generalScript.currentInterface = "Level";
		reseteazaVariabileStatice();
		distantaText = GameObject.Find("distantaText");	
		coinsText = GameObject.Find("coinsText");
		damageText = GameObject.Find("damageText");
		timeLeftText=GameObject.Find("timeText");
		
		pauseMenu.SetActive(false);
		interfataDeschisa = false;
		timeManager.PauseTimer();
		// Reset to 1 because a pause in the last level may have left it at 0, which would stall
		// the WaitForSeconds steps of the countdown.
		Time.timeScale = 1;
	}
	
	private void reseteazaVariabileStatice() {
		currentSemn = 1;
		
		Endless2DTerrain.TerrainManager.changeMaterial = 0;
		Endless2DTerrain.TerrainManager.genereazaSemn = false;
		Endless2DTerrain.TerrainManager.finishgenerat = false;
		CarController.stopCar = false;
		HUDFPS.fps = 0;
		
		cursaStart = false;
		startGame=false;
		WinLost = false;
		hitMenu =false;
	}
	
	private void showBanner()
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// startTheGame is cleared at once so the countdown coroutine starts only once. When
		// firstTime is 1, the Intro prefab is put under the camera instead and no countdown
		// starts.
		if (startTheGame && generalScript.firstTime != 1 ) {
			startTheGame= false;
			CountdownText.SetActive(true);
			StartCoroutine(Countdown());
		}
		else if (generalScript.firstTime == 1 && startGameIntro)
		{
			GameObject videoPlayer = (GameObject) Instantiate(Resources.Load("Intro"));
			videoPlayer.transform.parent = GameObject.Find("Main Camera").transform;
			videoPlayer.transform.localPosition = Vector3.zero;
			videoPlayer.transform.localEulerAngles = Vector3.zero;
			startGameIntro = false;
		}
		// The bound keeps distantaLevel in range. checkGameEnd clears cursaStart, so this check
		// fires on one frame only.
		if (nivelCurent<=nrLevels){
			if (  cursaStart && ( masina.transform.position.x > distantaLevel[nivelCurent] ||  bot.transform.position.x > distantaLevel[nivelCurent] ) )
			{
									checkGameEnd();
			}
		}
		
		// The shown distance only moves forward. At x 123.6 it becomes 124, and if the car then
		// rolls back to 110 the text still reads 124.
		if (tempDistanta <= masina.transform.position.x)
		{
			tempDistanta = Mathf.Round(masina.transform.position.x);
		}
			distantaText.GetComponent<TextMesh> ().text = Mathf.Round(tempDistanta) + " / "+ distantaLevel[nivelCurent]+" m";
		damageText.GetComponent<TextMesh> ().text = Mathf.Round(masina.GetComponent<CarController>().life)+ "%";
		
		
		// The terrain code raises genereazaSemn. Clearing it here means each raise spawns one
		// sign, and if the finish flag is up in the same frame, that sign is hidden.
		if (Endless2DTerrain.TerrainManager.genereazaSemn == true){
			Endless2DTerrain.TerrainManager.genereazaSemn = false;
			GameObject Semn = (GameObject) Instantiate(Resources.Load("SemnDistanta"));
			if (Endless2DTerrain.TerrainManager.genereazafinish == true)
				Semn.renderer.enabled = false;
			else 
				Semn.renderer.enabled = true;
			
			// Only material slot 0 is swapped for the distance material; slots 1 and 2 of the
			// prefab are kept.
			Material[] matAux = new Material[3];
			matAux[0] = materialDistanta[currentSemn];
			
			matAux[1] = Semn.transform.renderer.materials[1];
			matAux[2] = Semn.transform.renderer.materials[2];
			Semn.renderer.materials = matAux;
			
			Vector3 semnPoz =	terrainDislplayer.PrefabManager.FindLocationAlongTerrain(arrayDistanta[currentSemn]);
			semnPoz.z = -10;
			Semn.transform.position = semnPoz;
	
			currentSemn++;
		}
		
		// Consumed like the sign flag. The finish goes at the level's race length, the same x that
		// checkGameEnd tests.
		if (Endless2DTerrain.TerrainManager.genereazafinish == true)
		{
			
			Endless2DTerrain.TerrainManager.genereazafinish = false;
			GameObject FinalSemn = (GameObject) Instantiate(Resources.Load("FinishV2"));
			
			Vector3 FinalSemnPoz = terrainDislplayer.PrefabManager.FindLocationAlongTerrain(distantaLevel[nivelCurent]);
			FinalSemnPoz.z=0;
			FinalSemn.transform.position = FinalSemnPoz;
			
		}
		
		getInputs();
		// Escape toggles the pause menu only after startRace has set enableEscape, and not while
		// the countdown text, an audio interface or another overlay is showing.
		if(Input.GetKeyDown(KeyCode.Escape) && 
		   !CountdownText.activeInHierarchy && 
		   buttonsManager.audioInterface == null &&
		   !interfataDeschisa && enableEscape)
		{
			print ("apare pauza");
			paused = togglePause();
		}
		
		// Halves the old value on each frame. Starting at 0 with 60 fps it reads 30, then 45, then
		// 52.5. CountdownCheckLost sorts it into a bucket.
		averageFPS = (averageFPS + HUDFPS.fps)/2;
		
		// Raised by togglePause on resume. CountdownPause brings back the controls and full speed
		// one frame later.
		if (continueGame == true)
		{
			continueGame = false;
			CountdownText.SetActive(true);
			StartCoroutine(CountdownPause());
		}
		if (startRace == true)
		{
			startRace=false;
			pauseButton.SetActive(true);
			enableEscape = true;
		}
		
	}
	
	void intitializareNivel () {
		
		// Shows the Loading overlay only when playLoading is set, then clears the flag, so a
		// second call does nothing.
		if (playLoading)
		{
			playLoading = false;
			interfataDeschisa = true;
			
			GameObject loadInterface = (GameObject) Instantiate(Resources.Load("Loading"));
			loadInterface.transform.parent = GameObject.Find("Main Camera").transform;
			loadInterface.transform.localPosition = new Vector3(0,0,0.35f);
			loadInterface.transform.localScale = new Vector3(0.06f,0.055f,0.055f);
			loadInterface.transform.localEulerAngles = Vector3.zero;
		}
	}
	private void getInputs()
	{
		// buttonPress is a string written by ButtonsManager. Each case overwrites it with Pressed
		// so the same click is not handled again next frame. Every case plays the button sound
		// and, when stopFx is 1, stops effects at once.
		switch (buttonsManager.buttonPress)
		{
		case "Pause":
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress = "Pressed";
			paused = togglePause();
			break;
		case "MainMenu":
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			// playLoading has to be set before goToSelectLevel, which does nothing without it.
			playLoading = true;
			buttonsManager.buttonPress = "Pressed";
			goToSelectLevel();
			SaveValues();
			if (!GeneralScript.isPc)
			{AdvertisementManager.CloseBannerAds();}
			break;
			
			
		case "RestartLevelMenu":	
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress = "Pressed";
			playLoading = true;
			// Sets playButton for ButtonsManager and shows the Loading overlay. Unlike the
			// RestartLevel case, it does not call SaveValues.
			buttonsManager.playButton = true;
			intitializareNivel();
			
			break;
			
		case "ResumeLevel":	
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress = "Pressed";
			paused = togglePause();
			break;
			
		case "NextLevel":	
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress = "Pressed";
			playLoading = true;
			goToSelectLevel();
			SaveValues();
			if (!GeneralScript.isPc)
			{AdvertisementManager.CloseBannerAds();	}		
			break;
		case "RestartLevel":	
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if (buttonsManager.stopFx == 1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress = "Pressed";
			buttonsManager.playButton = true;
			playLoading = true;
			
			intitializareNivel();
			SaveValues();
			break;
			
		}
	}
	
	/// <summary>
	/// Acts only when playLoading is true, and clears it. On non-PC builds it picks numeMenuPress
	/// and may show an ad. A win shows one unless GeneralScript.level is 2, 3, 5 or 6. A loss shows
	/// one when numberOfLevelRestart is even. hitMenu is set while the pause menu is open, and it
	/// skips the ad in both cases.
	/// </summary>
	public  static void goToSelectLevel () {
		
                      interfataDeschisa = true;		
		
	if (playLoading){
			playLoading = false;
		if (!GeneralScript.isPc)
				{
			print ("level in care sa nu fie reclama"+GeneralScript.level);
			if (playerWin == true && 
				GeneralScript.level !=2 && 
				GeneralScript.level !=3 && 
				GeneralScript.level !=5 && 
				GeneralScript.level !=6 && !hitMenu)
			{
				print("show ad dupa win");
				showAD();
				numeMenuPress="menuFromWin";
				interfataDeschisa=true;
			}else 
			if ( GeneralScript.numberOfLevelRestart % 2 == 0 && !hitMenu && playerWin == false )
			{
				showAD();
				print("show ad dupa lost");
				numeMenuPress="menuFromLost";
				interfataDeschisa=true;
			} else
			{
				print("withoutAD");
				numeMenuPress="withoutAD";
				interfataDeschisa=true;
			}
					interfataDeschisa=true;
				}
			GameObject loadInterface = (GameObject) Instantiate(Resources.Load("Loading"));
			loadInterface.transform.parent = GameObject.Find("Main Camera").transform;
			loadInterface.transform.localPosition = new Vector3(0,0,0.35f);
			loadInterface.transform.localScale = new Vector3(0.06f,0.055f,0.055f);
			loadInterface.transform.localEulerAngles = Vector3.zero;
			// pausePress, currentInterface and gofromLevel pass control to the level select code;
			// generalScript is the static set in Start.
			generalScript.pausePress = true;
			generalScript.currentInterface = "LevelSelect";
			gofromLevel = true;
			
		}
		
	}
	
	/// <summary>
	/// Stars come from the car's lead over the bot: more than 150 gives 3, more than 50 gives 2,
	/// anything else gives 1. With the car at 900 and the bot at 820, the lead of 80 gives 2 stars.
	/// </summary>
	void levelWin() 
	{
		int star = 0;
		interfataDeschisa = true;
		
		GameObject loadInterface = (GameObject) Instantiate(Resources.Load("WinScreen"));
		loadInterface.transform.parent = GameObject.Find("Main Camera").transform;
		loadInterface.transform.localPosition = new Vector3(0,0,0.4f);
		loadInterface.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		loadInterface.transform.localEulerAngles = Vector3.zero;
		paused = true;
		// The star objects are found by name right after WinScreen is created. All three are
		// hidden, then only the earned one is shown.
		GameObject star1 = GameObject.Find("star1");
		GameObject star2 = GameObject.Find("star2");
		GameObject star3 = GameObject.Find("star3");
		
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		
		if (masina.transform.position.x - bot.transform.position.x > 150.0)
		{	
			star = 3;
			star3.SetActive(true);
		}
		else if (masina.transform.position.x - bot.transform.position.x > 50.0  )
		{	
			star = 2;
			star2.SetActive(true);
		}
		else
		{
			star = 1;
			star1.SetActive(true);
		}
		
		// Coins are paid only when the result beats the stored stars. One star pays 3, a first
		// clear pays 8 for two stars or 16 for three, and an upgrade pays 5 (1 to 2), 13 (1 to 3)
		// or 8 (2 to 3).
		if (star > GeneralScript.starKeeper[nivelCurent])
		{
			if (star == 1)
			{	
				coins = 3;
				GeneralScript.starKeeper[nivelCurent] = 1;
			}
			else
				if (star == 2)
			{	if (GeneralScript.levelKeeper[nivelCurent] == 0)
					coins = 8;
				else
					coins = 5;
				GeneralScript.starKeeper[nivelCurent] = 2;
				
			}
				else
					if (star == 3)
			{
				if (GeneralScript.levelKeeper[nivelCurent] == 0)
					coins = 16;
				else
					if (GeneralScript.starKeeper[nivelCurent] == 1)
					coins = 13;
				else
					if (GeneralScript.starKeeper[nivelCurent] == 2)
					coins = 8;
				GeneralScript.starKeeper[nivelCurent] =3;
				
				
			}
		}
		
		
		// The first clear marks the level and raises GeneralScript.level. These values and the
		// coins reach PlayerPrefs only when a menu button runs SaveValues.
		if (GeneralScript.levelKeeper[nivelCurent] == 0)
		{
			
			GeneralScript.levelKeeper[nivelCurent] = 1;
			GeneralScript.level++;
			
		}
		generalScript.totalCoinsForSpent+=coins;
		coinsFinal = GameObject.Find("CoinsFinal");
		coinsFinal.GetComponent<TextMesh> ().text = coins.ToString();
		
		
	}
	
	
	void levelLost ()
	{
		interfataDeschisa = true;
		GameObject loadInterface = (GameObject) Instantiate(Resources.Load("LostScreen"));
		loadInterface.transform.parent = GameObject.Find("Main Camera").transform;
		loadInterface.transform.localPosition = new Vector3(0,0,0.4f);
		loadInterface.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		loadInterface.transform.localEulerAngles = Vector3.zero;
		paused = true;
		
	}
	
	void levelCongra()
	{
		interfataDeschisa = true;
		GameObject loadInterface = (GameObject) Instantiate(Resources.Load("CongraScreen"));
		loadInterface.transform.parent = GameObject.Find("Main Camera").transform;
		loadInterface.transform.localPosition = new Vector3(0,0,0.4f);
		loadInterface.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		loadInterface.transform.localEulerAngles = Vector3.zero;
	}
	
	/// <summary>
	/// Closing sets timeScale to 0.0001 rather than 1, so the game stays nearly frozen until
	/// CountdownPause, started from Update through continueGame, restores 1 a frame later. Opening
	/// hides the controls and the pause button and sets hitMenu. It returns whether the game is now
	/// paused.
	/// </summary>
	bool togglePause()
	{
		if (Time.timeScale == 0)
		{
			hitMenu = false;
			pauseMenu.SetActive(false);
			
			continueGame = true;
			Time.timeScale = 0.0001f;
			
			
		}
		else
		{
			hitMenu = true;
			
			controlsLeft.SetActive(false);
			controlsRight.SetActive(false);
			pauseButton.SetActive(false);
			pauseMenu.SetActive(true);
			Time.timeScale = 0;
			
			
		}
		return Time.timeScale == 0;
	}
	
	IEnumerator CountdownPause()
	{
		// Waits one frame. While CountdownText is active, Escape and the focus pause are ignored.
		yield return 0;
		controlsLeft.SetActive(true);
		controlsRight.SetActive(true);
		CountdownText.SetActive(false);
		pauseButton.SetActive(true);
		Time.timeScale = 1;
		
	}
	
	/// <summary>
	/// Shows 3, 2, 1 and GO! one second apart in scaled time, then sets cursaStart, which lets
	/// Update check for the end of the race.
	/// </summary>
	IEnumerator Countdown ()
	{
		yield return 0;
		gameStart = true;
		CountdownText.GetComponent<TextMesh> ().text = "3";
		yield return new WaitForSeconds(1);
		CountdownText.GetComponent<TextMesh> ().text = "2";
		yield return new WaitForSeconds(1);
		CountdownText.GetComponent<TextMesh> ().text = "1";
		yield return new WaitForSeconds(1);
		CountdownText.GetComponent<TextMesh> ().text = "GO!";
		yield return new WaitForSeconds(1);
		
		CountdownText.SetActive(false);
		pauseButton.SetActive(true);
		gameStart = true;
		cursaStart=true;
	}
	
	/// <summary>
	/// Puts the AdsBg backdrop under the camera before asking adsManager for the full screen ad.
	/// </summary>
	private static void showAD()
	{
		GameObject bg = (GameObject) Instantiate(Resources.Load("AdsBg"));
		
		bg.transform.parent = GameObject.Find("Main Camera").transform;
		bg.transform.localPosition = new Vector3(0,0,0.31f);
		bg.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
		bg.transform.localEulerAngles = Vector3.zero;
		GeneralScript.adsManager.ShowFullScreenAdd(AdmobAd.bannerLoadLevel);
	}
	
	
	
	IEnumerator CountdownCheckWin()
	{
		yield return new WaitForSeconds(1);
		levelWin();
	}
	
	/// <summary>
	/// The restart count rises at once, before the one second wait. After the lost screen, the
	/// averaged frame rate is reported under one of four labels; 25, for example, goes under
	/// FPS:20-30.
	/// </summary>
	IEnumerator CountdownCheckLost()
	{
		GeneralScript.numberOfLevelRestart++;
		yield return new WaitForSeconds(1);
		levelLost();
		if (averageFPS<10.0f)
		{
			GA.API.Design.NewEvent("FPS:0-10");
		}
		else if (averageFPS<20.0f)
		{
			GA.API.Design.NewEvent("FPS:10-20");
		}
		else if (averageFPS<30.0f)
		{
			GA.API.Design.NewEvent("FPS:20-30");
		}
		else
			GA.API.Design.NewEvent("FPS:30+");
		
	}
	
	
	IEnumerator CountdownCheckCongra()
	{
		yield return new WaitForSeconds(1);
		levelCongra();
		
	}
	
	
	
	/// <summary>
	/// Called from Update when either racer passes the race length. A win needs the car past that
	/// point and not destroyed; otherwise the bot passing or the car being destroyed counts as a
	/// loss. The coroutines are started by name, and each screen appears a second later. The
	/// reported event names the level while GeneralScript.level is below nrLevels, and GameComplete
	/// otherwise.
	/// </summary>
	public void checkGameEnd () 
	{
		CarController.stopCar = true;
		cursaStart=false;
		
		
		
		pauseButton.SetActive(false);
		controlsLeft.SetActive(false);
		controlsRight.SetActive(false);
		
		if ( masina.transform.position.x > distantaLevel[nivelCurent] && !CarController.destroyCar )
		{
			playerWin = true;
			StartCoroutine("CountdownCheckWin");
			if (GeneralScript.level<nrLevels)
			{
				GA.API.Design.NewEvent("LevelComplete:Level_"+GeneralScript.level);
				
			} else
			{
				GA.API.Design.NewEvent("GameComplete");
			}
		}
		
		else if (bot.transform.position.x > distantaLevel[nivelCurent] || CarController.destroyCar )
		{
			botWin = true;
			StartCoroutine("CountdownCheckLost");
			
		}
	}
	
	/// <summary>
	/// Writes coins, settings and progress under fixed PlayerPrefs keys; the two arrays go through
	/// PlayerPrefsX.
	/// </summary>
	public void SaveValues ()
	{
		PlayerPrefs.SetInt("totalCoinsForSpent",generalScript.totalCoinsForSpent);
		PlayerPrefs.SetInt ("FirstTime",generalScript.firstTime);
		PlayerPrefs.SetInt ("stopFx", buttonsManager.stopFx);
		PlayerPrefs.SetInt ("stopMusic", buttonsManager.stopMusic); 
		PlayerPrefs.SetInt("level", GeneralScript.level);
		PlayerPrefsX.SetIntArray("levelKeeper",GeneralScript.levelKeeper);
		PlayerPrefsX.SetIntArray("starKeeper",GeneralScript.starKeeper);
	}
	
	
	/// <summary>
	/// Unity passes true when the app is paused and false when it resumes. Sounds are stopped
	/// according to stopMusic and stopFx. On resume, the pause menu opens unless the game is
	/// already paused, counting down, or behind an audio interface or overlay.
	/// </summary>
	void OnApplicationPause(bool stare)
	{
		if (buttonsManager.stopMusic == 1)
		{GeneralScript.soundManagerRef.stopLoopSounds();}
		if (buttonsManager.stopFx == 1)
		{GeneralScript.soundManagerRef.stopFxSounds();
			GeneralScript.soundManagerRef.stopEngineSounds();}
		if (!stare && !paused && !CountdownText.activeInHierarchy && buttonsManager.audioInterface == null && !interfataDeschisa)
		{
			paused = togglePause();
		}
	}
	
	
}
