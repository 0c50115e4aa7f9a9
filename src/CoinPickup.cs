/*
 * When the object named BodyCollider enters the trigger, this plays the collect sound, which is
 * muted when stopFx is 1. Only if a TerrainDisplayer with a prefab pool exists does it remove this
 * object from that pool and add one to LevelManager.coins. Start must have run first, because both
 * references are looked up there.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{
	LevelManager levelManager;
    ButtonsManager buttonsManager;
	
	void Start()
	{
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
	}
	
	void OnTriggerEnter(Collider item)
	{
		if(item.collider.name == "BodyCollider")
		{
            GeneralScript.soundManagerRef.AddFxSound("CollectCoins", false, 1.0f);
             if(buttonsManager.stopFx == 1){
                   GeneralScript.soundManagerRef.stopFxSounds();
             }

			TerrainDisplayer sceneDisplayer = FindObjectOfType (typeof(TerrainDisplayer)) as TerrainDisplayer;
			if (sceneDisplayer != null && sceneDisplayer.PrefabManager != null && sceneDisplayer.PrefabManager.Pool != null) 
			{
				sceneDisplayer.PrefabManager.Pool.Remove(gameObject);
                levelManager.coins++;
			} 
		}
	}
}
