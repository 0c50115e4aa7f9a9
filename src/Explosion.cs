/*
 * When an object tagged Player enters the trigger, this disables its own collider and plays the
 * Explosion_01 sound. It then pushes an ancestor's rigidbody with an explosion force that weakens
 * as GeneralScript.rotiUpgrade rises, and spawns an explosion prefab. StartExplosion counts
 * realHits down from maxHits and instantiates Resources/Explosions/ plus the enum name once the
 * count reaches zero. The trigger path sets the count to 1, so one call is enough.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	/// <summary>
	/// Member names double as prefab names under Resources/Explosions, so renaming a member
	/// requires renaming its prefab.
	/// </summary>
	public enum explosionType{
		Explosion_Fire,
		Explosion_Dirt
	};

	private bool isHit;
	private int realHits;
	public int maxHits;
	public float carDamange;
	private GeneralScript generalScript;
	private ButtonsManager buttonsManager;
	public explosionType explosion;



	void Start () {

		realHits = maxHits;
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
	}

	public void StartExplosion(){
		realHits--;
		
		if(realHits <= 0){
			GameObject explosion_fx = (GameObject)Instantiate(Resources.Load("Explosions/"+explosion.ToString()));
			explosion_fx.transform.position = gameObject.transform.position;

		}
	
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Player"){
			// Disabling the collider first keeps the same object from triggering again.
			collider.enabled = false;
			realHits = 1;

			// For a collider whose name contains Roata, the rigidbody is three parents up;
			// otherwise it is one parent up. rotiUpgrade 0 gives 550000, each level subtracts
			// 50000 down to 300000 at 5, and a value outside 0 to 5 applies no force.
			if(other.name.Contains("Roata")){
                
                GeneralScript.soundManagerRef.AddFxSound("Explosion_01", false, 1f);

				// The sound is started and then stopped at once when stopFx is 1.
				if(buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();

				if(generalScript.rotiUpgrade == 0)
                other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(550000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 1)
				other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(500000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 2)
				other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(450000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 3)
				other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(400000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 4)
				other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(350000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 5)
				other.collider.transform.parent.transform.parent.transform.parent.rigidbody.AddExplosionForce(300000f,other.collider.gameObject.transform.position,10f,6f);
				
			}else {

                GeneralScript.soundManagerRef.AddFxSound("Explosion_01", false, 1f);

				if(buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();

				if(generalScript.rotiUpgrade == 0)
				other.collider.transform.parent.rigidbody.AddExplosionForce(550000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 1)
				other.collider.transform.parent.rigidbody.AddExplosionForce(500000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 2)
				other.collider.transform.parent.rigidbody.AddExplosionForce(450000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 3)
				other.collider.transform.parent.rigidbody.AddExplosionForce(400000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 4)
				other.collider.transform.parent.rigidbody.AddExplosionForce(350000f,other.collider.gameObject.transform.position,10f,6f);
				if(generalScript.rotiUpgrade == 5)
				other.collider.transform.parent.rigidbody.AddExplosionForce(300000f,other.collider.gameObject.transform.position,10f,6f);

			
			}

			StartExplosion();
		}


	}




}
