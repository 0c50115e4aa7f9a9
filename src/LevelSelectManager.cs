using UnityEngine;

//keeps track of which buttons to be showed for the World Select,Level Select,Replay screen
public class LevelSelectManager : MonoBehaviour {

    
	/// <summary>
	/// Shared across scenes; set when a level button is tapped, as (world - 1) * 10 + level, so
	/// world 2 level 3 gives 13.
	/// </summary>
	public static int currentlevel = 1;
	/// <summary>
	/// World of the last tapped level button; Start reopens this world's level grid when returning
	/// from the upgrade screen.
	/// </summary>
	public static int currentworld = 1;
    
    private GeneralScript generalScript;
    private ButtonsManager buttonManager;
	/// <summary>
	/// Rows and columns of the level grid; 2 x 5 must equal nrLevels, because countLevels wraps
	/// back to 1 after 10.
	/// </summary>
	private int nrliniiLevel=2;			
	private int nrcoloaneLevel=5;
	
	/// <summary>
	/// Running 1-based index of the level button being built; it carries across calls and resets
	/// only on reaching 11.
	/// </summary>
	private int countLevels=1; 
	private int nrLevels=10;
	private int nrWorlds=3;
	/// <summary>
	/// Indexed from 1, so slot 0 stays empty and the arrays are one longer than the counts.
	/// </summary>
	private GameObject[] levelWorld;
	private GameObject[] world;
	private GameObject back_btn;
    private GameObject upgrade_btn;
    private GameObject button_Back;
	private GameObject mainCamera;
	private GameObject congratulation;
    private GameObject rateScreen;  

	private int worldWin;
	private int levelWin;
	private bool firstpartoflevelselect;
	public static bool rateScreenIsOn = false;

    [HideInInspector]
    public int stopFx;

	// Use this for initialization
	void Start ()
	    {
        // Delayed so the banner from the previous scene is closed after it has had time to appear.
        Invoke("DestroyAd", .5f);
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        mainCamera = GameObject.Find("Main Camera");
        buttonManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        // Sized count + 1 because buttons are stored at indices 1..count.
        levelWorld = new GameObject[nrLevels + 1];
        world = new GameObject[nrWorlds + 1];

        //determine level world status
        if (GeneralScript.level < 11)
            {
                worldWin = 1;
                levelWin = GeneralScript.level;
            }
            else
                if (GeneralScript.level >= 11 && GeneralScript.level < 21)
            {
                worldWin = 2;
                levelWin = GeneralScript.level - (worldWin - 1) * nrLevels;
            }
            else
                    if (GeneralScript.level >= 21 && GeneralScript.level < 31)
            {
                worldWin = 3;
                levelWin = GeneralScript.level - (worldWin - 1) * nrLevels;
            }

        else
                        {
                           
                            print("you completeted the game");
                GeneralScript.gameCompleted = 1;
                worldWin = 3;
                            levelWin = nrLevels;
                        }

        //instantiate and position back button
        back_btn = Instantiate(Resources.Load("LevelSelect/BackBtn")) as GameObject;
        back_btn.transform.parent = transform;
        back_btn.transform.position = new Vector3(-6.5f, 3.7f, 10);
        back_btn.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		back_btn.SetActive(false);

        //instantiate upgrade button
        upgrade_btn = Instantiate(Resources.Load("LevelSelect/button_Upgrade")) as GameObject;
        upgrade_btn.transform.parent = transform;
        upgrade_btn.transform.position = new Vector3(6.5f, -3.7f, 10);
        upgrade_btn.transform.localScale = new Vector3(1.55f, 1.55f, 1);
        upgrade_btn.SetActive(false);

        //instantiate back button
        button_Back = Instantiate(Resources.Load("LevelSelect/button_Back")) as GameObject;
        button_Back.transform.parent = transform;
        button_Back.transform.position = new Vector3(-6.5f, 3.7f, 10);
        button_Back.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        button_Back.SetActive(false);

        //check to see if player completed the game
        if (GeneralScript.gameCompleted == 1)
        {
            print("show Congra Screen");
            ButtonsManager.interfataDeschisa = true;
            congratulation = Instantiate(Resources.Load("CongraScreen")) as GameObject;
            congratulation.transform.position = new Vector3(0, 0, 5.2f);
            congratulation.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
        }
        //else show world buttons
        else
            GenerateWorldBtns();

        //if from complete game screen go to level for to replay
        if (LevelManager.gofromLevel && GeneralScript.gameCompleted == 0)
        {
            if (GeneralScript.isPc == false)
            {
                AdvertisementManager.CloseBannerAds();
            }
            LevelManager.gofromLevel = false;
            ButtonsManager.interfataDeschisa = true;
            // Until the game is rated, the rate prompt takes the place of the level grid; Rate and
            // Later build the grid.
            if (GeneralScript.wasRated == 0)
            {
                rateScreen = Instantiate(Resources.Load("RateScreen")) as GameObject;
                rateScreen.transform.parent = transform;
                rateScreen.transform.position = new Vector3(0, 0, 5.2f);
                rateScreenIsOn = true;
            }
            else
                GenerateWorldLevelBtns(LevelManager.lumeCurent);
            // The world buttons were just built by GenerateWorldBtns, so they are removed here.
            DestroyBtns(world);
            back_btn.SetActive(true);

			
			// menu sound
			GeneralScript.soundManagerRef.AddLoopSound("MenuSound", true, 1.0f, true);
			
			// The loop is added first and then stopped, so a muted setting still leaves the sound
			// registered.
			if(buttonManager.stopMusic == 1) 
					{
						GeneralScript.soundManagerRef.stopLoopSounds();
					}
			
			    

        }
		//if from upgrade go to level
		else if(CustomTween.gofromupgrade == true && GeneralScript.gameCompleted == 0)
		{
			
			 if ( GeneralScript.isPc == false)
            {
                AdvertisementManager.CloseBannerAds();
            }
			ButtonsManager.interfataDeschisa = true;
			
			CustomTween.gofromupgrade = false;
			 GenerateWorldLevelBtns(currentworld);
            DestroyBtns(world);
            back_btn.SetActive(true);
		}
    }
	
	public void setCamera(GameObject newCamera)
	{
		mainCamera = newCamera;
	}
	
    //click buttons for mobile
    private RaycastHit hit;
    void Update()
    {
       
        // On mobile the banner is closed again every frame in case one was opened after Start.
        if (GeneralScript.isPc == false)
        {
            AdvertisementManager.CloseBannerAds();
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    Ray ray = mainCamera.camera.ScreenPointToRay(touch.position);

					// Only layer 12 is tested, the button layer; the PC branch finds the same
					// layer by name.
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << 12)))
					{
                            // Reacts on release, so a press that slides off a button does not
                            // trigger it.
                            if (Input.GetTouch(i).phase == TouchPhase.Ended)
                            {
                                Buttons();
                            }
                        
                    }
                }
            }

        }


        else if (Input.GetButtonDown("Fire1"))//to make the mousepointer work for PC
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("ButoaneInterfete"))))
            {
                Buttons();
            }
        }
    }

    //destroy world or level btns
    private void DestroyBtns(GameObject[] butons)
    {
        for (int i = 0; i < butons.Length; i++)
        {
            Destroy(butons[i]);
        }
    }

    //generate world btns
    private void GenerateWorldBtns()
    {
		// Tells the delayed Countbackbtn to show button_Back for the world list instead of
		// back_btn.
		firstpartoflevelselect = true;
		// Delayed so the swap happens after the buttons for this screen exist.
		Invoke("Countbackbtn", 0.1f);
        //instantiate 3 btns
        for (int i = 1; i <= nrWorlds; i++)
        {
            GameObject w = Instantiate(Resources.Load("LevelSelect/Worlds_btn/world" + i)) as GameObject;
            w.transform.parent = transform;

            // GameObject.Find returns only active objects, so these child names must be unique in
            // the scene when the call runs.
            GameObject lock0 = GameObject.Find("lockedworld" + i); //get the lock particle on that button
            GameObject unlock = GameObject.Find("unlockedworld" + i); //gte the unlock particle on that button

            if (i <= worldWin) //if world is unlocked
            {
                lock0.SetActive(false); //dont show locked particle
                unlock.SetActive(true); //show unlocked particle

            }
            else //if world is not unloacked
            {
                lock0.SetActive(true); //show locked particle
                unlock.SetActive(false); //dont show unlocked super
                // A disabled collider makes the raycast miss, so a locked world cannot be tapped.
                w.GetComponent<BoxCollider>().enabled = false; //there for button is not clickable
            }

            //position and scale btn
            w.transform.position = new Vector3(2.5f * i + 1 - 6f, 0, 5.2f);

            // Starts at zero scale so iTween can grow the button into view.
            w.transform.localScale = new Vector3(0, 0, 0);


            iTween.ScaleTo(w, new Vector3(0.45f, 0.45f, 1), 1);

            world[i] = w;
        }


    }
    //generate worldLevel btns
    private void GenerateWorldLevelBtns(int w)
    {
		
		firstpartoflevelselect = false;
		Invoke("Countbackbtn", 0.1f);

        for (int i = 1; i <= nrliniiLevel; i++)
        {
            for (int j = 1; j <= nrcoloaneLevel; j++)
            {
                GameObject lvl = Instantiate(Resources.Load("LevelSelect/Levels_btn/level" + w.ToString() + "." + countLevels.ToString())) as GameObject; //instantiate object
                lvl.transform.parent = transform;

                GameObject lock0 = GameObject.Find("locked" + countLevels.ToString()); //the locked  particle  on level 
                GameObject unlock = GameObject.Find("unlocked" + countLevels.ToString()); //the unlock  particle  on level 


                // A world earlier than the reached world has every level unlocked; in the reached
                // world only levels up to levelWin are unlocked.
                if (w < worldWin) //levels if world level before Select World is unlocked
                {
                    lock0.SetActive(false); // dont show locked particle

                    // SetUpStarts reads countLevels, so it must run before the counter is advanced
                    // below.
                    SetUpStarts(w); //show acquired stars
                }
                else if (countLevels <= levelWin) //else if level is bellow Select Level
                {
                    lock0.SetActive(false); //dont show locked particle
                    unlock.SetActive(true);// show unlocked particle
                   
                    SetUpStarts(w);//show acquired stars
                }
                else
                {
                    SetUpStarts(w);//show acquired stars
                    
                    lock0.SetActive(true);// show locked particle
                    unlock.SetActive(false);// dont show unlocked particle
                    
                    // Stars are still shown on locked levels, but the collider is disabled so they
                    // cannot be tapped.
                    lvl.GetComponent<BoxCollider>().enabled = false;//level not clickable
                }



                //position and scale btn
                lvl.transform.position = new Vector3(1.2f * j - 1 - 2.6f, -1.7f * i - 1 + 3.5f, 5.2f);

                lvl.transform.localScale = new Vector3(0, 0, 0);

                iTween.ScaleTo(lvl, new Vector3(0.9f, 0.9f, 1), .5f);

                levelWorld[countLevels] = lvl;
                countLevels++;

                // Wraps after 10, so the next grid starts again at button 1 whichever world it
                // shows.
                if (countLevels >= 11)
                {
                    countLevels = 1;
                }
            }


        }


    }

	private void Countbackbtn()
	{
		// The flag is cleared after use, so a second pending call made before this one also shows
		// back_btn.
		if(firstpartoflevelselect == true)
		{
			firstpartoflevelselect = false;
			back_btn.SetActive(false);
			button_Back.SetActive(true);
			
			back_btn.GetComponent<BoxCollider>().enabled = false;
			button_Back.GetComponent<BoxCollider>().enabled = true;
		}
		
		else
		{
			back_btn.SetActive(true);
			button_Back.SetActive(false);
			
			back_btn.GetComponent<BoxCollider>().enabled = true;
			button_Back.GetComponent<BoxCollider>().enabled = false;
		}
	}

    //set up acquired starts
    private void SetUpStarts(int w)
    {
        // The star objects carry the index of the in-world button, while the saved counts are
        // indexed by global level.
        GameObject acquirenStarPart = GameObject.Find("stars" + countLevels.ToString()); //stars particles on that button

        GameObject starpart1 = GameObject.Find("star" + countLevels.ToString()+ ".1"); // the 1 star particle on that button
        GameObject starpart2 = GameObject.Find("star" + countLevels.ToString() + ".2");// 2 star particle on that button
        GameObject starpart3 = GameObject.Find("star" + countLevels.ToString() + ".3");// 3 star particle on that button

        // All three are hidden first and then at most one is shown, so each object shows a whole
        // 1-, 2- or 3-star rating.
        starpart1.SetActive(false); // first star is deactivated by default
        starpart2.SetActive(false);// second star is deactivated by default
        starpart3.SetActive(false);// last star is deactivated by default

        // Global level index, e.g. world 3 button 4 gives starKeeper[24].
        if (GeneralScript.starKeeper[(w - 1) * nrLevels + countLevels] == 1)
            starpart1.SetActive(true);// there is your earned stars
        else if (GeneralScript.starKeeper[(w - 1) * nrLevels + countLevels] == 2)
        starpart2.SetActive(true);// there is your earned stars
        else if (GeneralScript.starKeeper[(w - 1) * nrLevels + countLevels] == 3)
        starpart3.SetActive(true);// there is your earned stars
        else
            acquirenStarPart.SetActive(false);// there is no star
		
		
    }


    //click buttons
    private void Buttons()
    {
		//LevelSelect buttons
		for(int i=1;i<=nrLevels+1;i++)
		{
			for(int j=1;j<=nrWorlds;j++)
			{
				if(hit.collider.name == "level"+j.ToString()+"."+i.ToString()+"(Clone)")
				{
				
					// Shrinks every level button back to normal size first, so only the tapped one
					// stays enlarged.
					for(int l=1;l<=nrLevels;l++)
					{
						
						iTween.ScaleTo(levelWorld[l],new Vector3(0.9f,0.9f,1),0.1f);
						
					}
					
					iTween.ScaleTo(levelWorld[i],new Vector3(1f,1f,1),0.1f);
                    // The upgrade button only appears after a level has been picked.
                    upgrade_btn.SetActive(true);
					 currentworld = j;
                    currentlevel = ((j - 1) * nrLevels) + i;

                    //play sound
                    GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
							
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}
						
					
				
				}
				
			}
			
		}
		
		
		//WorldSelect buttons
        for (int i = 1; i <= nrWorlds; i++)
        {
            if (hit.collider.name == "world" + i.ToString() + "(Clone)")
            {
                GenerateWorldLevelBtns(i);
                DestroyBtns(world);

                //play sound
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
						
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}

            }
        }



        //if go back clicked
        if (hit.collider.name == "BackBtn(Clone)")
        {
            print("hit back to worlds");
            GenerateWorldBtns();
            DestroyBtns(levelWorld);
            upgrade_btn.SetActive(false);

            //play sound
            GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
						
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}
        }

        //if close congratulation 
        if (hit.collider.name == "closecongra_btn")
        {
            print("hit close congra");
            GenerateWorldBtns();
            Destroy(congratulation);
            button_Back.SetActive(true);
            ButtonsManager.interfataDeschisa = false;

            //play sound
            GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
						
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}
        }

        //if click on rate
        if (hit.collider.name == "Rate")
        {
            print("hit rate");
			//open external link to game rate
           	Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.truckattack");
            GenerateWorldLevelBtns(currentworld);
            Destroy(rateScreen);
            back_btn.SetActive(true);
			rateScreenIsOn = false;
            // Saved so the rating prompt is stored as answered.
            GeneralScript.wasRated = 1;
            SaveValues();
			ButtonsManager.interfataDeschisa = false;

            //play sound
            GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
						
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}

            GA.API.Design.NewEvent("Hit:Rate");
        }

        //if click on Later
        if (hit.collider.name == "Later")
        {
            print("hit later");

            GenerateWorldLevelBtns(currentworld);
            Destroy(rateScreen);
            back_btn.SetActive(true);
			rateScreenIsOn = false;
            ButtonsManager.interfataDeschisa = false;

            //play sound
            GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
						
						if(buttonManager.stopFx == 1) 
						{
							GeneralScript.soundManagerRef.stopFxSounds();
						}

			
			GA.API.Design.NewEvent("Hit:Later");
        }

    }

    //destroy banner in this scene
    private void DestroyAd()
    {
        if (GeneralScript.isPc == false)
        {
            AdvertisementManager.CloseBannerAds();
        }

    }

    //save rating and game completion status on device
    private void SaveValues()
    {
        PlayerPrefs.SetInt("Rated", GeneralScript.wasRated);
        PlayerPrefs.SetInt("GameCompleted", GeneralScript.gameCompleted);
    }

}
