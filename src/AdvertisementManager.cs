/*
 * Drives ads through the AdmobAd singleton: a full-screen ad with a timed progress bar and a close
 * button, plus banner and interstitial ads. ShowFullScreenAdd sets a flag that Update uses to
 * count time up to loadingTime. After that, canBeClosed lets OnGUI draw a close texture, and
 * clicking it or tapping a collider named CloseButton runs CloseFullScreenAds, which resets the
 * timer and flags. The static flags and the interfataDeschisa flags on ButtonsManager and
 * LevelManager are shared with other scripts. Start must run before a close click, since it
 * fetches the ButtonsManager that click uses.
 */
using System;
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
    public Texture2D progressBackground;
    public Texture2D progressForground;
    public Texture2D NoInternetPicture;
    /// <summary>
    /// Seconds the full-screen ad stays up before it can be closed; Update divides elapsed time by
    /// it, so 2.5 s of 5 gives progress 0.5.
    /// </summary>
    public float loadingTime;

    public bool showGuiButtons = true;
    public string AndroidOfflineLink = "market://search?q=pub:Sample+Studio";
    public string iOSOfflineLink = "https://itunes.apple.com/us/artist/sample-studio/id0000000000";
    public string WindowsPhoneOfflineLink = "http://www.windowsphone.com/en-us/search?q=samplestudio";
    private string deviceType;

    //GUI Buttons width and height
    private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40) / 3;
    private float _buttonHeight = 60;

    private bool canBeClosed = false;
    /// <summary>
    /// Static so the static CloseBannerAds can check it without an instance.
    /// </summary>
    public static bool showBannerAdd = false;
    private float currentTime = 0f;
    private GameObject closeButtonRef;
    private bool showFullScreenAdd = false;
	public static bool fullAdClose = true;
    private float progress = 0f;
    private float barWidth = Screen.width;
    private float barHeight = 0f;
	private GeneralScript generalScript;
    private ButtonsManager buttonManager; 
	public Texture2D ButonClose;
	private bool wifiActive = false;


    private void Start()
    {
        // Integer division of the screen height by 20, so a 1280 px screen gives a 64 px bar.
        barHeight = Screen.height/20;
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        buttonManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        // Keeps this object and its ad state alive across scene loads.
        DontDestroyOnLoad(gameObject);
        ButtonsManager.interfataDeschisa = true;
        LevelManager.interfataDeschisa = true;
       
    }

    public void ShowFullScreenAdd(string bannerID)
    {
        // Any reachability other than NotReachable counts, including carrier data; OnGUI shows the
        // no-internet picture only when this stays false.
        wifiActive = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            wifiActive = true;
        }
        showFullScreenAdd = true;
        AdmobAd.Instance().Init(bannerID);
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBannerPortrait, AdmobAd.AdLayout.Fullscreen);
    }

    void Update()
    {
       
        if (showFullScreenAdd)
        {
			// Reasserted every frame while the full-screen ad is up; CloseFullScreenAds sets it
			// back to true.
			fullAdClose = false;
			
            if (!canBeClosed)
            {
                currentTime += Time.deltaTime;
                progress = currentTime / loadingTime;

                // The test is strictly greater, so currentTime has usually overshot; progress is
                // clamped to 1 so the bar never draws wider than its background.
                if (currentTime > loadingTime)
                {
                    canBeClosed = true;
                    progress = 1f;
                    EnebleCloseButton();
                }
            }
            else if(Input.touchCount>0)
            {
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.camera.ScreenPointToRay(touch.position);
            RaycastHit hit;
            // On touch devices only a touch that ends on the collider named CloseButton closes the
            // ad.
            if(Physics.Raycast(ray, out hit))
            {
                    if(touch.phase == TouchPhase.Ended)
                    {
                        Debug.Log(hit.collider.name);
                        if (hit.collider.name == "CloseButton")
                        {
							Debug.Log("close");
                            CloseFullScreenAds();
                        }


                    }
            }
            }
        }
    }

    private void CloseFullScreenAds()
    {
		GeneralScript.adsStatus = true;
        ButtonsManager.interfataDeschisa = false;
        LevelManager.interfataDeschisa = false;
        canBeClosed = false;
        showFullScreenAdd = false;
		fullAdClose = true;
        // Resetting the timer makes the next full-screen ad restart its bar from zero.
        currentTime = 0;
        Destroy(GameObject.Find("AdsBg(Clone)"));
        AdmobAd.Instance().DestroyBannerAd();
    }

    public static void CloseBannerAds()
    {
		// After the first call clears the flag, repeated calls do nothing.
		if(showBannerAdd == true)
		{
			showBannerAdd = false;
        	AdmobAd.Instance().DestroyBannerAd();
		}
    }

    public void ShowBannerAds(string bannerID, AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position, int offsetX = 0, int offsetY = 0)
    {
        showBannerAdd = true;
        AdmobAd.Instance().Init(bannerID);
        AdmobAd.Instance().LoadBannerAd(bannerType, position, new Vector2(offsetX, offsetY), false);
    }

    private void EnebleCloseButton()
    {
        Vector3 adPosition = Camera.main.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.3f));
    }


    public void ShowInterstitialAdd()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
    }


    private void OnGUI()
    {
		if(canBeClosed == true)
		{
			// Square one twelfth of the screen width, one ninth of the width in from the right
			// edge, and 20 px down; a 1080 px wide screen gives a 90 px square at x 960.
			Rect rectPic = new Rect(Screen.width - (Screen.width)/9, 20,Screen.width/12, Screen.width/12);
	            GUI.DrawTexture(rectPic, ButonClose);
	            if (Input.GetButtonUp("Fire1"))
	            {
	                // GUI rects measure y from the top but mousePosition measures it from the
	                // bottom, so y is flipped before the test.
	                if (rectPic.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
	                {
	                    CloseFullScreenAds();
                        StartCoroutine(buttonManager.CountdownAds());
	                }
	            }
		}

        if (showGuiButtons)
        {
            // Buttons sit side by side, each a third of the shorter screen side minus 40.
            if (GUI.Button(new Rect(0, 100, _buttonWidth, _buttonHeight), "Show Full Screen Add"))
            {
				ShowFullScreenAdd(AdmobAd.bannerPreloader);
            }

            if (GUI.Button(new Rect(_buttonWidth, 100, _buttonWidth, _buttonHeight), "Show Banner Ads"))
            {
                ShowBannerAds(AdmobAd.bannerInGame, AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.Top, 0, 10);
            }

            if (GUI.Button(new Rect(2 * _buttonWidth, 100, _buttonWidth, _buttonHeight), "Close ads"))
            {
                CloseBannerAds();
            }

            if (GUI.Button(new Rect(0, 200, _buttonWidth, _buttonHeight), "Show Interstitial"))
            {
                ShowInterstitialAdd();
            }
        }

        if (showFullScreenAdd)
        {
            // Scales sizes relative to 160 dpi; at 320 dpi the picture is 600 by 250... (rather
            // 600 by 500) and centred.
            float scale = Screen.dpi / 160;
            if (!wifiActive)
            {
                Rect rectPic = new Rect(Screen.width / 2 - 150 * scale, Screen.height / 2 - 125 * scale, 300 * scale, 250 * scale);
                GUI.DrawTexture(rectPic, NoInternetPicture);

                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        if (rectPic.Contains(Input.GetTouch(0).position))
                        {
                            Debug.Log("CLICK");
                        }
                    }


                }
            
            }

            // Bar spans the full screen width and sits 20 px above the bottom edge.
            DrawProgress(new Vector2(Screen.width / 2 - barWidth / 2, Screen.height - (20 + barHeight)), new Vector2(barWidth, barHeight), progress);
        }
    }

    private void DrawProgress(Vector2 location, Vector2 size, float progress)
    {
        GUI.DrawTexture(new Rect(location.x, location.y, size.x, size.y), progressBackground);
        // Foreground width is the bar width times progress, drawn over the background.
        GUI.DrawTexture(new Rect(location.x, location.y, size.x * progress, size.y), progressForground);
    }

    
}
