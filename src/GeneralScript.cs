/*
 * Keeps one object alive across scene loads that builds the title screen at startup, restores
 * saved progress and settings, and holds game-wide state in static fields that other scripts read
 * by class name. Start caches the ButtonsManager, stages the camera and title prefabs, then calls
 * LoadValues, which writes the button manager's sound flags, so that order matters. When isPc is
 * false it also fetches the ad manager and shows ads. Each frame Update adds 20 coins when the
 * finishVideo flag is raised and starts menu music once loading is reported finished.
 */
using System;
using UnityEngine;

public class GeneralScript : MonoBehaviour
{
    public string currentInterface = "TitleScreen";

    private ButtonsManager buttonManager;

    [HideInInspector]
    public static bool adsStatus = false;

    /// <summary>
    /// Read by HideButton, where 1 hides the Continue button; this default is only used, and saved,
    /// when no FirstTime key exists yet.
    /// </summary>
    public int firstTime = 1;
    [HideInInspector]
    public int motorUpgrade = 5;
    [HideInInspector]
    public int caroserieUpgrade = 2;
    [HideInInspector]
    public int rotiUpgrade = 5;
    [HideInInspector]
    public float[] cameraPosition =new float[12] { 0, 0, -8.5f, -17, -25.5f, -34.2f,-42.8f,-51.3f,-60.3f,-68.6f,-77.4f,-86};
    public int[] enginePriceArray = new int[6] { 0, 5, 10, 20, 30, 50 };
    public int[] bodykitPriceArray = new int[6] { 0, 5, 10, 20, 30, 50 };
    public int[] wheelsPriceArray = new int[6] { 0, 5, 10, 20, 30, 50 };

    public static int numberOfLevelRestart = 0;
    public static int numberOfStartGame = 0;
    
    [HideInInspector]
    public bool pausePress = false;

    [HideInInspector]
    public int totalCoinsForSpent;

    /// <summary>
    /// When true, input comes from the keyboard and the ad calls in Start and startSound are
    /// skipped; when false, an object named AdvertisementManager must exist at Start, as adsManager
    /// is only assigned there.
    /// </summary>
    public static bool isPc = true;
    public static int level = 1;
    public static int wasRated=0;
    public static int gameCompleted = 0;
    /// <summary>
    /// Both start as 31 zeroes; LoadValues replaces each whole array with the saved one when its
    /// key exists.
    /// </summary>
    public static int[] levelKeeper = new int[31];
    public static int[] starKeeper = new int[31];


    public static AdvertisementManager adsManager;

    public static SoundManager soundManagerRef;

    /// <summary>
    /// Appends every state to FbFunctions.logMessage; both "hide" and "failed" set adsStatus to
    /// true, so a closed ad and a failed one leave the same state, while the other states change
    /// nothing.
    /// </summary>
    HZInterstitialAd.AdDisplayListener listenerInterstitial = new HZInterstitialAd.AdDisplayListener((adState, adTag) => {
        FbFunctions.logMessage += "\n listener interstitial " + adState;
        if (adState.Equals("show"))
        {

        }
        if (adState.Equals("hide"))
        {
            adsStatus = true;
        }
        if (adState.Equals("click"))
        {

        }
        if (adState.Equals("failed"))
        {
            adsStatus = true;
        }
        if (adState.Equals("available"))
        {

        }
        if (adState.Equals("fetched_failed"))
        {

        }
        if (adState.Equals("incentivized_result_complete"))
        {
            Debug.Log("Give me the reward!!!");
        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
            
        }

    });	

    void Start()
    {
        // Keeps this object, with its coin and upgrade fields, alive when other scenes load.
        DontDestroyOnLoad(this);
        soundManagerRef = GameObject.Find("GeneralScript").GetComponent<SoundManager>();
        buttonManager = gameObject.GetComponent<ButtonsManager>();
        // adsManager is only assigned here, which is why every later use sits behind the same isPc
        // check.
        if (!isPc)
        {
            adsManager = GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>();
        }
       
       
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameObject.Find("Main Camera").transform.position = new Vector3(-2.268342f, 0.453996f, 1.232891f);
        GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(12.93f, 0, 0.4361972f);

        // Unity names the spawned copy with a "(Clone)" suffix, so it is looked up by that name to
        // parent it to the camera at a fixed local offset.
        Instantiate(Resources.Load("LoadingStartGame"));
        GameObject.Find("LoadingStartGame(Clone)").transform.parent = GameObject.Find("Main Camera").transform;
        GameObject.Find("LoadingStartGame(Clone)").transform.localPosition = new Vector3(0.9f, 0, 0.4f);
        GameObject.Find("LoadingStartGame(Clone)").transform.localEulerAngles = Vector3.zero;

        Instantiate(Resources.Load("Title"));
        GameObject masinuta = Instantiate(Resources.Load("TitleScreen")) as GameObject;
        masinuta.transform.parent = GameObject.Find("Main Camera").transform;
        masinuta.transform.localPosition = Vector3.zero;
        masinuta.transform.localEulerAngles = Vector3.zero;

        // Must follow the buttonManager lookup, since LoadValues reads and writes its stopFx and
        // stopMusic fields.
        LoadValues();
        if (!isPc)
        {
            
            GameObject adsBg = Instantiate(Resources.Load("AdsBg")) as GameObject;
            adsBg.transform.parent = GameObject.Find("Main Camera").transform;
            adsBg.transform.localPosition = new Vector3(0f, 0f, 0.31f);
            adsBg.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            adsBg.transform.localEulerAngles = Vector3.zero;
            adsManager.ShowFullScreenAdd(AdmobAd.bannerPreloader);
            ButtonsManager.interfataDeschisa = true;
        }
        else {
            ButtonsManager.interfataDeschisa = true;
        }
               
    }

   
    // Update is called once per frame
    void Update()
    {
        if (ButtonsManager.finishVideo) {
            // The flag is cleared before the coins are added, so one raise gives exactly 20 coins;
            // SetUpgrades then runs after the total has changed.
            ButtonsManager.finishVideo = false;
            totalCoinsForSpent += 20;
            buttonManager.SetUpgrades();
        }

        // Starts the menu sound once the start-up loading screen is gone, outside Level1.
        if (Application.loadedLevelName != "Level1")
        {
            if (DestroyLoading.loadinWasDestroy)
            {
                // Clearing the flag makes the music start once per report rather than every frame.
                DestroyLoading.loadinWasDestroy = false;
                startSound();
            }
            
        }

    }

    private void startSound()
    {
        soundManagerRef.AddLoopSound("MenuSound", true, 1, true);
        // The loop is added first and then stopped, so a saved stopMusic value of 1 leaves the
        // menu loop stopped.
        if (buttonManager.stopMusic == 1)
        {
            soundManagerRef.stopLoopSounds();
        }
        if (!isPc)
        {
            adsManager.ShowBannerAds(AdmobAd.bannerInterfaces, AdmobAd.BannerAdType.BANNER, AdmobAd.AdLayout.BOTTOM_LEFT, 0, 0);
        }
    }

    /// <summary>
    /// Most settings follow one pattern: if the key exists the saved value replaces the field,
    /// otherwise the field's current default is saved so the key exists next run. The start counter
    /// is bumped and saved on every launch.
    /// </summary>
    private void LoadValues() {

        // Zeroing first means a missing key leaves the counter at 0 rather than a value left over
        // in the static field.
        numberOfLevelRestart = 0;
        numberOfStartGame = 0;

        if (PlayerPrefs.HasKey("numberOfLevelRestart"))
        {
            numberOfLevelRestart = PlayerPrefs.GetInt("numberOfLevelRestart");
        }
        else
        {
            PlayerPrefs.GetInt("numberOfLevelRestart", numberOfLevelRestart);
        }

        if (PlayerPrefs.HasKey("numberOfStartGame"))
        {
            numberOfStartGame = PlayerPrefs.GetInt("numberOfStartGame");
        }
        else
        {
            PlayerPrefs.GetInt("numberOfStartGame", numberOfStartGame);
        }
        // Counts this launch, so a first run with no saved key stores 1.
        numberOfStartGame++;
        PlayerPrefs.SetInt("numberOfStartGame", numberOfStartGame);
        // Numbers below 10 get a leading zero, so the 7th launch logs "EnterGame:07" and the 12th
        // logs "EnterGame:12".
        if(numberOfStartGame<10)
            GA.API.Design.NewEvent("EnterGame:0" + numberOfStartGame);
        else
            GA.API.Design.NewEvent("EnterGame:" + numberOfStartGame);

        if (numberOfLevelRestart < 10)
            GA.API.Design.NewEvent("LevelRestart:0" + numberOfLevelRestart);
        else
            GA.API.Design.NewEvent("LevelRestart:" + numberOfLevelRestart);


        if (PlayerPrefs.HasKey("totalCoinsForSpent"))
        {
            totalCoinsForSpent = PlayerPrefs.GetInt("totalCoinsForSpent");
        }
        else
        {
            PlayerPrefs.SetInt("totalCoinsForSpent", totalCoinsForSpent);
        }


        if (PlayerPrefs.HasKey("stopFx"))
        {
            buttonManager.stopFx = PlayerPrefs.GetInt("stopFx");
        }
        else
        {
            PlayerPrefs.SetInt("stopFx", buttonManager.stopFx);
        }

        if (PlayerPrefs.HasKey("stopMusic"))
        {
            buttonManager.stopMusic = PlayerPrefs.GetInt("stopMusic");
        }
        else
        {
            PlayerPrefs.SetInt("stopMusic", buttonManager.stopMusic);
        }

        if (PlayerPrefs.HasKey("FirstTime"))
        {
            firstTime = PlayerPrefs.GetInt("FirstTime");
        }
        else
        {
            PlayerPrefs.SetInt("FirstTime", firstTime);
        }


        if (PlayerPrefs.HasKey("caroserieUpgrade"))
        {
            caroserieUpgrade = PlayerPrefs.GetInt("caroserieUpgrade");
        }
        else
        {
            PlayerPrefs.SetInt("caroserieUpgrade", caroserieUpgrade);
        }

        if (PlayerPrefs.HasKey("motorUpgrade"))
        {
            motorUpgrade = PlayerPrefs.GetInt("motorUpgrade");
        }
        else
        {
            PlayerPrefs.SetInt("motorUpgrade", motorUpgrade);
        }

        if (PlayerPrefs.HasKey("rotiUpgrade"))
        {
            rotiUpgrade = PlayerPrefs.GetInt("rotiUpgrade");
        }
        else
        {
            PlayerPrefs.SetInt("rotiUpgrade", rotiUpgrade);
        }

        if (PlayerPrefs.HasKey("level"))
        {
            level = PlayerPrefs.GetInt("level");
        }
        else
        {
            PlayerPrefs.SetInt("level", level);
        }

        if (PlayerPrefs.HasKey("levelKeeper"))
        { levelKeeper = PlayerPrefsX.GetIntArray("levelKeeper"); }
        else 
        { PlayerPrefsX.SetIntArray("levelKeeper", levelKeeper); }

        if (PlayerPrefs.HasKey("starKeeper"))
        { starKeeper = PlayerPrefsX.GetIntArray("starKeeper"); }
        else 
        { PlayerPrefsX.SetIntArray("starKeeper", starKeeper); }

        if (PlayerPrefs.HasKey("Rated"))
        {
            wasRated = PlayerPrefs.GetInt("Rated");
        }
        else
        {
            PlayerPrefs.SetInt("Rated", wasRated);
        }

        if (PlayerPrefs.HasKey("GameCompleted"))
        {
            gameCompleted = PlayerPrefs.GetInt("GameCompleted");
        }
        else
        {
            PlayerPrefs.SetInt("GameCompleted", gameCompleted);
        }

    }

    void OnDestroy()
    {

    }

}
