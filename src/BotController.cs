/*
 * Drives a car from the race state. Each frame it sets the throttle from LevelManager.cursaStart
 * and rotates back a car pitched too far. It then runs WheelActions on all four wheels to apply
 * torque, place the wheel meshes by raycast and scrub each suspension animation. Engine sound
 * volume and pitch follow engine.RPM. That value is recomputed from the rear wheels only after the
 * wheels run, so each frame's torque check sees the previous frame's RPM. Awake sets the engine's
 * max RPM and force from tables indexed by the current level.
 */
using System;
using UnityEngine;

public class BotController : MonoBehaviour
{
	#region Variables

	public static string currentDamage;

	private LevelManager levelManager;
	private GeneralScript generalScript;
	private Inputer inputer;
	private ButtonsManager buttonsManager;
	
	/// <summary>
	/// These are per-level engine limits, indexed by LevelSelectManager.currentlevel in Awake, and
	/// index 0 holds zeros. For example, level 3 gives maxRPM 200 and force 38. A level above 30
	/// would throw IndexOutOfRangeException.
	/// </summary>
	int[] motorRpm = { 0, 180, 190, 200, 210, 220, 220, 230, 230, 240, 240, 250, 250, 260, 260, 270, 270, 280, 280, 290, 290, 300, 300, 310, 310, 320, 320, 330, 330, 340, 340};
	int[] motorForce = { 0, 38,  38,   38,  39,  39,  40,  41,  42,  43,  44,  45,  45,  46,  46,  47,  47,  48,  48,  49,  49,  50,  50,  51,  51,  52,  52,  53,  53,  54,  54};

	public static bool stopCar = false;
	public static float carVelocity;

	public Transform steeringWheel;
	
	public Wheel wheelFL;
	public Wheel wheelFR;
	public Wheel wheelRL;
	public Wheel wheelRR;
	public Engine engine;
	
	public Transform rayCastOrigin;
	public Transform rayCastDestination;
	public bool drawRays = false;

	public float life;
	public bool auto = false;
	public float newZrotation;
	private	bool accSoundIsPlaying = false;
	float brakeTime = 0;
	private float timeDamage = 0.0f;
	private bool destroyCar = false;
	private int wheelsOnAir = 0;	
	private bool readyToLand = false;
	private bool levelFinish = false;
	
	#endregion

	#region Awake

	void Awake()
	{
		
		// Moves the rigidbody's center of mass to the local position of the child named
		// "CenterOfMass", which changes how the car tips.
		rigidbody.centerOfMass = transform.FindChild("CenterOfMass").transform.localPosition;

		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		AutoAceelerate();
		// inputer must exist before Update writes accelerate into it. SetInput is not called in
		// this class, so brake stays 0 here.
		inputer = new Inputer();
		engine.maxRPM = motorRpm[LevelSelectManager.currentlevel];
		engine.force = motorForce[LevelSelectManager.currentlevel];
	}

	public void AutoAceelerate() {
		auto = true;
	}

	public void ManualAccelerate() {
		auto = false;
	}
	#endregion
	
	#region Update

	void Update()
	{
		
		// Throttle is full while the race runs and zero otherwise. WheelActions reads it for every
		// wheel.
		if (LevelManager.cursaStart)
		{
			inputer.accelerate = 1;
		}
		else
		{
			inputer.accelerate = 0;
		}
		
		// Pitch between 50 and 300 degrees means the car has tipped too far: below 180 it is turned
		// back toward 50, from 180 on toward 300.
		if (transform.localEulerAngles.x < 180 && transform.localEulerAngles.x > 50)
		{
			// Each frame rotates 3 degrees back. For example, a pitch of 60 takes about four
			// frames to fall to 48, below 50.
			transform.Rotate(Vector3.left * 3);	
		}
		
		if (transform.localEulerAngles.x >= 180 && transform.localEulerAngles.x < 300)
		{
			transform.Rotate(Vector3.left *-3);	
		}

		WheelActions(wheelFL);
		WheelActions(wheelFR);
		WheelActions(wheelRL);
		WheelActions(wheelRR);
		
		if (!levelFinish){
			// Any exception from the sound manager is swallowed, so engine.RPM is still recomputed
			// below.
			try
			{
				if (GeneralScript.soundManagerRef.engineAudioSource)
				{
					// The loop clip is loaded by name only when the source has no clip yet.
					if (!GeneralScript.soundManagerRef.engineAudioSource.clip)
					{
						GeneralScript.soundManagerRef.engineAudioSource.clip =
							(AudioClip)GeneralScript.soundManagerRef.LoadSoundByName("EngineLoop", "Sounds");
					}


					// Volume runs from 0.25 at rest to 0.75 at maxRPM, and pitch from 0.9 to 1.3.
					// Abs keeps reverse spin from lowering them. For example, maxRPM 200 and RPM
					// 100 give volume 0.5 and pitch 1.1.
					GeneralScript.soundManagerRef.engineAudioSource.volume = 0.25f + Mathf.Abs(0.5f/engine.maxRPM*(engine.RPM));
					GeneralScript.soundManagerRef.engineAudioSource.pitch = 0.9f + Mathf.Abs(0.4f/engine.maxRPM*(engine.RPM));
				}
			}
			catch
			{
			}
		}

		// RPM is updated after the wheels, so the next frame's torque check compares against this
		// value.
		engine.RPM = CalcEngineRPM();
		
	}

	#endregion

	#region EngineRPM

	float CalcEngineRPM()
	{
		// Takes the average of the two rear colliders; for example, 180 and 200 give 190. The
		// front wheels are not counted.
		return (wheelRL.collider.rpm + wheelRR.collider.rpm) * 0.5f;
	}

	#endregion

	#region WheelActionsl

	void WheelActions(Wheel wheel)
	{
		float torque = 0f;
		float brakingTorque = 0f;
		float distance = 0f;

		// Forward movement

		if (inputer.accelerate > 0 && engine.RPM < engine.maxRPM)
		{
		   // Torque is cut once engine.RPM reaches maxRPM, which caps the speed for each level.
		   torque = engine.force;
		}
		else 
		{
			torque = 0;
	    }


		// Brake
		if (inputer.brake > 0)
		{
			brakingTorque = engine.brakeForce;
		    
		}
		else
		{
		  brakeTime = 0;
		}

		wheel.collider.motorTorque = torque;
		wheel.collider.brakeTorque = brakingTorque;

		// Calculating raycast distance

		RaycastHit hit;
		// The cast starts at the collider center in world space. It reaches down along the
		// collider's up axis for suspensionDistance plus radius.
		Vector3 wheelPosition = wheel.collider.transform.TransformPoint(wheel.collider.center);
		
		if (Physics.Raycast(wheelPosition, -wheel.collider.transform.up, out hit, wheel.collider.suspensionDistance + wheel.collider.radius))
		{
			// On a hit, the mesh sits one radius above the contact point, so the tire rests on the
			// ground.
			wheel.transform.position = hit.point + (wheel.collider.transform.up * wheel.collider.radius);
			Debug.DrawLine(wheel.collider.transform.position, hit.point + (wheel.collider.transform.up * wheel.collider.radius), Color.red);
			distance = Vector3.Distance(wheelPosition, hit.point + (wheel.collider.transform.up * wheel.collider.radius));
			wheel.isOnAir = false;

		}
		else
		{
			// With no ground below, the mesh hangs at full suspension extension and the wheel is
			// marked as in the air.
			wheel.transform.position = wheelPosition - (wheel.collider.transform.up * wheel.collider.suspensionDistance);
			Debug.DrawLine(wheelPosition, wheelPosition - (wheel.collider.transform.up * wheel.collider.suspensionDistance), Color.red);
			distance = Vector3.Distance(wheelPosition, wheelPosition - (wheel.collider.transform.up * wheel.collider.suspensionDistance));
			wheel.isOnAir = true;
			wheelsOnAir++;
		}

		
		// procent is the suspension compression in percent. For example, suspensionDistance 0.2
		// and distance 0.05 give 75, so the animation is set to 75% of its length. In the air,
		// distance equals suspensionDistance, which gives 0.
		float procent = 100 - (distance*100)/wheel.collider.suspensionDistance;
		wheel.anim["Take 001"].time = (wheel.anim["Take 001"].length / 100) * procent;
		
		// Apply wheel mesh rotation
		wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler (wheel.rotationValue, wheel.collider.steerAngle, 0);

		// Rotate wheel around pivot
		wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime; 

	}
	#endregion



	#region Data

	/// <summary>
	/// Links a wheel mesh, its physics collider and a suspension animation. rotationValue builds up
	/// the spin in degrees across frames.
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
	/// Awake overwrites maxRPM and force from the level tables, and each Update rewrites RPM from
	/// the rear wheels.
	/// </summary>
	[Serializable]
	public class Engine
	{
		public float force;
		public float brakeForce;

		public float maxRPM;
		public float RPM;
	}



	/// <summary>
	/// Holds the values WheelActions reads. SetInput fills all four fields from InputManager
	/// through out parameters.
	/// </summary>
	public class Inputer
	{
		public int brake;
		public int accelerate;
		public bool fire;
		public float tiltAmount;
		
		/// <summary>
		/// Sets the input for this Inputer object
		/// </summary>
		public void SetInput()
		{
			InputManager.GetInputValues(out accelerate, out brake, out fire, out tiltAmount);
		}
		
	}

	#endregion
}
