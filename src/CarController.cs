//##
//
//		Class : CarController
//
//		Controleaza masina jucatorului
//
//##


using UnityEngine;
using System;


/// <summary>
/// Drives the player's car. Awake picks the mode from the scene and interface, shows or removes
/// upgrade parts and sets engine values. Update feeds input to the four WheelColliders and moves
/// the visible wheels, and line casts apply damage until the car explodes.
/// </summary>
public class CarController : MonoBehaviour
{
    /// <summary>
    /// One wheel: its visible transform, its WheelCollider, a suspension clip that WheelActions
    /// scrubs, and the accumulated spin in degrees.
    /// </summary>
    [Serializable]
    public class Wheel
    {
        public Transform transform;
        public WheelCollider collider;
        public Animation anim;
        public float rotationValue;
        public bool isOnAir;
    }

    /// <summary>
    /// force and brakeForce go straight to motorTorque and brakeTorque. RPM is recomputed every
    /// frame, and motor torque stops once it reaches maxRPM.
    /// </summary>
    [Serializable]
    public class Engine
    {
        public float force;
        public float brakeForce;
        public float maxRPM;
        public float RPM;
    }

    public Transform steeringWheel;
    public Wheel wheelFL;
    public Wheel wheelFR;
    public Wheel wheelRL;
    public Wheel wheelRR;
	public Engine engine;
	
	/// <summary>
	/// Six-entry tables indexed by the upgrade levels 0 to 5 from GeneralScript; any other level
	/// throws in Awake.
	/// </summary>
	int[] motorRpm = {230, 250, 260, 270, 280, 290};
	int[] motorForce = {45, 47, 49, 51, 53, 55};
	int[] rotiBrakeForce = {20, 30, 40, 50, 60, 70};
	
	/// <summary>
	/// Rigidbody velocity along z, refreshed each Update. Because it is static, one value is shared
	/// by all instances.
	/// </summary>
	public static float carVelocity = 0;
	
    GeneralScript generalScript;
	
    public Transform rayCastOrigin;
    public Transform rayCastDestination;
    public bool drawRays;
    Inputer inputer;
    /// <summary>
    /// While true, Update holds the brakes every frame. Awake clears it and sets it again on the
    /// upgrade screen.
    /// </summary>
    public static bool stopCar = false;
    bool accSoundIsPlaying = false;
    float brakeTime;

    float timeDamage = 0;
    public float life = 0;
    public bool auto;
    static public bool destroyCar;
    int wheelsOnAir;
    bool readyToLand = false;
    bool levelFinish = false;
    ButtonsManager buttonsManager;
    static public string currentDamage;
	
	public float newZrotation;
	
	LevelManager levelManager;
	

    void Awake()
    {
		stopCar = false;
		
		Time.timeScale = 1;
		
        rigidbody.centerOfMass = transform.FindChild("CenterOfMass").transform.localPosition;
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		if(Application.loadedLevelName == "Level1"){
			levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
			ManualAccelerate();
			// Any exception from the sound setup is ignored, so a failing sound manager does not
			// stop Awake.
			try{
				GeneralScript.soundManagerRef.AddEngineSound("EngineLoop", true);
				if(buttonsManager.stopFx == 1){
	            	GeneralScript.soundManagerRef.stopEngineSounds();
	        	}
			}catch{}
			
		}
		// Instantiated objects carry a "(Clone)" suffix, so both names are matched. The upgrade
		// screen parks the car with the brakes held, while the title and level-select screens make
		// it drive on its own.
		if(generalScript.currentInterface == "Upgrade" || generalScript.currentInterface == "Upgrade(Clone)"){
			UpgradeCarScreen();	
			stopCar = true;
		}
		if(generalScript.currentInterface == "TitleScreen" || generalScript.currentInterface == "TitleScreen(Clone)"){
			UpgradeCarScreen();	
			Endless2DTerrain.TerrainManager.changeMaterial = 0;
			AutoAceelerate();
		}
		if(generalScript.currentInterface == "LevelSelect" || generalScript.currentInterface == "LevelSelect(Clone)"){
			UpgradeCarScreen();
			Endless2DTerrain.TerrainManager.changeMaterial = 0;
			AutoAceelerate();	
		}
		
        inputer = new Inputer();
        life = 0;
        // Each suspension clip plays at speed 0, so it stays frozen and WheelActions can set its
        // time directly.
        wheelFL.anim.Play();
        wheelFL.anim["Take 001"].speed = 0f;
        wheelFR.anim.Play();
        wheelFR.anim["Take 001"].speed = 0f;
        wheelRL.anim.Play();
        wheelRL.anim["Take 001"].speed = 0f;
        wheelRR.anim.Play();
        wheelRR.anim["Take 001"].speed = 0f;
		
		// Level1 takes engine values from the upgrade tables and deletes unused parts. Other
		// scenes use a fixed 200 RPM and force 25, with only the brake taken from its upgrade
		// level.
		if(Application.loadedLevelName == "Level1"){
	        engine.maxRPM = motorRpm[generalScript.motorUpgrade];
			engine.force = motorForce[generalScript.motorUpgrade];
			engine.brakeForce = rotiBrakeForce[generalScript.rotiUpgrade];	
			
			UpgradeCar ();
		}else{
	        engine.maxRPM = 200;
	        engine.force = 25;
			engine.brakeForce = rotiBrakeForce[generalScript.rotiUpgrade];	
		}
    }
	
	/// <summary>
	/// Destroys unused parts, found by name plus an index from 1 to 5. Below motor level 4, Motor1
	/// up to the level are kept (level 2 keeps two motors, level 0 keeps none); at 4 or 5 only that
	/// motor is kept. Caroserie and the four wheel sets keep only the index equal to their level.
	/// </summary>
	public void UpgradeCar(){
		
		
		for(int i= 1;i<=5;i++){
			if(generalScript.motorUpgrade < 4 && generalScript.motorUpgrade+i <= 5){
				Destroy(GameObject.Find("Motor" + (generalScript.motorUpgrade+i)));
			}else if(i != generalScript.motorUpgrade){
				Destroy(GameObject.Find("Motor" + i));
			}
			if(i != generalScript.caroserieUpgrade){
				Destroy(GameObject.Find("Caroserie" + i));
			}
		}
		
		for(int i= 1;i<=5;i++){
			if(i != generalScript.rotiUpgrade){
				Destroy(GameObject.Find("RoataFL" + i));
				Destroy(GameObject.Find("RoataRL" + i));
				Destroy(GameObject.Find("RoataFR" + i));
				Destroy(GameObject.Find("RoataRR" + i));
			}
		}
		
	}
	
	/// <summary>
	/// Hides the same parts instead of destroying them. GameObject.Find returns only active
	/// objects, so the extra check for level 4 or above stops a second lookup of an already hidden
	/// motor from returning null and throwing. For example, level 3 hides Motor4 and Motor5 exactly
	/// once.
	/// </summary>
	public void UpgradeCarScreen(){
		
		
		for(int i= 1;i<=5;i++){
			if(generalScript.motorUpgrade < 4 && generalScript.motorUpgrade+i <= 5){
				GameObject.Find("Motor" + (generalScript.motorUpgrade+i)).SetActive(false);
			}else if(i != generalScript.motorUpgrade && generalScript.motorUpgrade >= 4){
				GameObject.Find("Motor" + i).SetActive(false);
			}
			if(i != generalScript.caroserieUpgrade){
				GameObject.Find("Caroserie" + i).SetActive(false);
			}
		}
		
		for(int i= 1;i<=5;i++){
			if(i != generalScript.rotiUpgrade){
				GameObject.Find("RoataFL" + i).SetActive(false);
				GameObject.Find("RoataRL" + i).SetActive(false);
				GameObject.Find("RoataFR" + i).SetActive(false);
				GameObject.Find("RoataRR" + i).SetActive(false);
			}
		}
		
	}

    public void AutoAceelerate()
    {
        auto = true;
    }

    public void ManualAccelerate()
    {
        auto = false;
    }

    /// <summary>
    /// Adds damage to life and appends it to the currentDamage text. The first time life passes 100
    /// while the car is not stopped, the car explodes, and in Level1 the level manager checks for
    /// game end. One blocked ray adds 15 per second, so about 6.7 seconds of contact is enough.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        currentDamage = currentDamage + " apel " + damage;
        life += damage;
         

        if (life > 100 && destroyCar == false && stopCar == false)
        {
            destroyCar = true;
            DestroyCar();
			if(Application.loadedLevelName == "Level1"){
				levelManager.checkGameEnd();
			}
        }
    }

    /// <summary>
    /// Disables this component so Update stops, then removes the wheel colliders. It detaches the
    /// Wheels group so each wheel gets its own Rigidbody and a random explosion force of 1000 to
    /// 1999, then blasts the body and spawns the effect at BodyCollider.
    /// </summary>
    void DestroyCar()
    {
        GeneralScript.soundManagerRef.stopEngineSounds();
        GeneralScript.soundManagerRef.AddFxSound("Car_Explosion", false, 1.0f);
        if(buttonsManager.stopFx == 1){
            GeneralScript.soundManagerRef.stopFxSounds();
        }
        Debug.Log("DestroyCar");
        enabled = false;
        Destroy(GameObject.Find("WheelColliders"));
        GameObject wheels = GameObject.Find("Wheels");
        wheels.transform.parent = transform.parent;

        for (int i = wheels.transform.childCount - 1; i >= 0; i--)
            wheels.transform.GetChild(i).gameObject.AddComponent<Rigidbody>().AddExplosionForce(UnityEngine.Random.Range(1000, 2000), transform.position, 10.0f, 6.0f);
        transform.rigidbody.AddExplosionForce(100000, transform.position, 10.0f, 6.0f);

        GameObject expo = Instantiate(Resources.Load("Explosions/Explosion_Car")) as GameObject;
        expo.transform.position = GameObject.Find("BodyCollider").transform.position;
    }

    private void PlayAccelerationSound()
    {
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
        {
            GeneralScript.soundManagerRef.AddFxSound("Engine_Accel_01", false, 1.0f);
        }
        else
        {
            GeneralScript.soundManagerRef.AddFxSound("Engine_Accel_02", false, 1.0f);
        }
        // When stopFx is 1, all fx sounds are stopped right after the new one starts, which mutes
        // them; every fx sound in this class follows the same pattern.
        if(buttonsManager.stopFx == 1){
            GeneralScript.soundManagerRef.stopFxSounds();
        }
    }
    void Update()
    {
        wheelsOnAir = 0;
        // Auto mode forces full throttle without reading input. In manual mode, the acceleration
        // sound plays once each time the throttle goes from released to pressed.
        if (auto)
            inputer.accelerate = 1;
        else
        {
            inputer.SetInput();
            if (inputer.accelerate > 0)
            {
                if (accSoundIsPlaying == false)
                {
                    PlayAccelerationSound();
                    accSoundIsPlaying = true;
                }
            }
            else
                accSoundIsPlaying = false;
        }

        if (stopCar)
        {
            inputer.brake = 1;
            brakeTime = 0;
        }

        CheckCollisions();
		carVelocity = rigidbody.velocity.z;

        rigidbody.AddTorque(0, 0, -inputer.tiltAmount * 100000);

        WheelActions(wheelFL);
        WheelActions(wheelFR);
        WheelActions(wheelRL);
        WheelActions(wheelRR);

        // WheelActions counts the airborne wheels: all four in the air sets readyToLand, and two
        // or fewer clears it again.
        if (wheelsOnAir == 4)
        {
            readyToLand = true;
        }

        if (readyToLand == true && wheelsOnAir <= 2)
        {
            readyToLand = false;
        }
        engine.RPM = CalcEngineRPM();

        if (levelFinish == false)
        {
			try{
				if(GeneralScript.soundManagerRef.engineAudioSource){
					if (!GeneralScript.soundManagerRef.engineAudioSource.clip){
						GeneralScript.soundManagerRef.engineAudioSource.clip = GeneralScript.soundManagerRef.LoadSoundByName("EngineLoop", "Sounds") as AudioClip;
					}
					// Volume and pitch rise with RPM relative to maxRPM. With maxRPM 250 and RPM
					// 125, volume is 0.25 + 0.25 = 0.5 and pitch is 0.9 + 0.2 = 1.1. Abs makes
					// reverse spin raise them too.
					GeneralScript.soundManagerRef.engineAudioSource.volume = 0.25f + Mathf.Abs(0.5f / engine.maxRPM * engine.RPM);
					GeneralScript.soundManagerRef.engineAudioSource.pitch = 0.9f + Mathf.Abs(0.4f / engine.maxRPM * engine.RPM);
				}
			}catch{}

        }
    }
	
	void CheckCollisions()
    {
        RaycastHit carCollisionHit;

        // Each child of rayCastDestination marks one line cast from rayCastOrigin against the
        // Default layer. Every blocked line applies its own damage, so three blocked lines deal
        // triple damage in that frame.
        for (int i = 0; i < rayCastDestination.childCount; i++)
        {

            if (Physics.Linecast(rayCastOrigin.position, rayCastDestination.GetChild(i).position, out carCollisionHit, 1 << LayerMask.NameToLayer("Default")))
            {
                timeDamage += Time.deltaTime;
                ApplyDamage((15 * Time.deltaTime));
                Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.red);
            }
            else
            {
                timeDamage = 0;
                Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.green);
            }
        }
    }

    float CalcEngineRPM()
    {
        return (wheelRL.collider.rpm + wheelRR.collider.rpm) * 0.5f;
    }

    void WheelActions(Wheel wheel)
    {
        float engineForce = 0;
        float brakeForce = 0;
        float distance = 0;

        // Cutting motor torque once RPM reaches maxRPM caps the car's speed.
        if (inputer.accelerate > 0 && engine.RPM < engine.maxRPM)
            engineForce = engine.force;
        else
            engineForce = 0;

        if (inputer.brake > 0)
            brakeForce = engine.brakeForce;
        else
            brakeTime = 0;

        wheel.collider.motorTorque = engineForce;
        wheel.collider.brakeTorque = brakeForce;
        RaycastHit hit;
        Vector3 origine = wheel.collider.transform.TransformPoint(wheel.collider.center);

        // Casts down from the collider centre over the suspension travel plus the radius. On a
        // hit, the visible wheel sits one radius above the ground; otherwise it hangs at full
        // extension and counts as airborne.
        if (Physics.Raycast(origine, -wheel.collider.transform.up, out hit, wheel.collider.suspensionDistance + wheel.collider.radius))
        {
            wheel.transform.position = hit.point + wheel.collider.transform.up * wheel.collider.radius;
            Debug.DrawLine(wheel.collider.transform.position, hit.point + wheel.collider.transform.up * wheel.collider.radius, Color.red);
            distance = Vector3.Distance(origine, hit.point + wheel.collider.transform.up * wheel.collider.radius);
            wheel.isOnAir = false;
        }
        else
        {
            wheel.transform.position = origine - wheel.collider.transform.up * wheel.collider.suspensionDistance;
            Debug.DrawLine(origine, origine - wheel.collider.transform.up * wheel.collider.suspensionDistance, Color.red);
            distance = Vector3.Distance(origine, origine - wheel.collider.transform.up * wheel.collider.suspensionDistance);
            wheel.isOnAir = true;
            wheelsOnAir++;
        }
        // Compression as a percentage sets the clip time. With suspensionDistance 0.2 and distance
        // 0.05, anim is 75, so the clip is set to 75 percent of its length; a wheel in the air
        // gives 0.
        float anim = 100 - (distance * 100 / wheel.collider.suspensionDistance);
        wheel.anim["Take 001"].time = wheel.anim["Take 001"].length / 100 * anim;
        wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, wheel.collider.steerAngle, 0);
        // rpm times 6 gives degrees per second, since one turn per minute is 360 / 60 = 6 degrees
        // per second.
        wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.collider.name == "butoi carrier")
        {
            GeneralScript.soundManagerRef.AddFxSound("HitButoi", false, 1.0f);
            if(buttonsManager.stopFx == 1){
                   GeneralScript.soundManagerRef.stopFxSounds();
            }
        }

        if (other.collider.name == "Caramizi")
        {
            GeneralScript.soundManagerRef.AddFxSound("HitZid", false, 1.0f);
            if(buttonsManager.stopFx == 1){
                    GeneralScript.soundManagerRef.stopFxSounds();
           }
        }



        if (other.collider.name == "Grinzi")
        {
            GeneralScript.soundManagerRef.AddFxSound("HitLemne", false, 1.0f);
            if(buttonsManager.stopFx == 1){
                    GeneralScript.soundManagerRef.stopFxSounds();
            }
        }
    }

    /// <summary>
    /// Holds one frame of player input, filled by InputManager.GetInputValues. In auto mode
    /// SetInput is not called, so brake and tiltAmount keep their last values.
    /// </summary>
    public class Inputer
    {
        public int brake;
        public int accelerate;
        public bool fire;
        public float tiltAmount;

        public void SetInput()
        {
            InputManager.GetInputValues(out accelerate, out brake, out fire, out tiltAmount);
        }
    }
}
