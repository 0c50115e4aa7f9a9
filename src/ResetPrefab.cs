/*
 * Restores the children of an obstacle or prop to the local positions and rotations they had the
 * first time ResetPrefabPos ran, and on each call picks random materials or sets rigidbody masses
 * according to the object's exact name. The masses come from the static
 * LevelManager.generalScript.caroserieUpgrade, so that object must exist before the first call.
 * The first call also records the layout, so it must happen while the children still sit where
 * they were placed.
 */
using UnityEngine;

public class ResetPrefab : MonoBehaviour {
	
	/// <summary>
	/// Local position and Euler rotation of each child, indexed by child order and filled only
	/// once, so the number and order of children must stay the same between calls or index i points
	/// at the wrong child or runs past the array.
	/// </summary>
	Vector3[] pozitie;
	Vector3[] rotatie;
	GeneralScript generalScript;
	
	/// <summary>
	/// Pools for the random picks; each must hold at least one material when its object name is
	/// matched, since Random.Range(0, 0) yields 0 and index 0 of an empty array throws.
	/// </summary>
	public Material[] materialBoschet;
	
	public Material[] materialPanou1;
	public Material[] materialCuloarePanou1;
	
	public Material[] materialPanou2;

	public void ResetPrefabPos () {
		
		// Null only before the first call, so this block runs once per component; objects whose
		// names end in (Clone) get their materials and masses only here, since the loop below
		// matches plain names only.
		if( pozitie == null ){
			
			pozitie = new Vector3[transform.childCount];
			rotatie = new Vector3[transform.childCount];
			
			for( int i = 0; i < transform.childCount; i ++){
			
				pozitie[i] =  transform.GetChild(i).localPosition; 
				rotatie[i] =  transform.GetChild(i).localEulerAngles;
				
				if( gameObject.name == "Boschet(Clone)" ){
					// Random.Range with integers excludes the upper bound, so with four materials
					// the index is 0 to 3 and every entry can be picked.
					transform.GetChild(i).renderer.material = materialBoschet[Random.Range(0,materialBoschet.Length)];
				}
				
				if( gameObject.name == "Panou1(Clone)" ){
					// The renderer gets three slots: slot 0 from the face pool, and slots 1 and 2
					// sharing one colour pick, so both always show the same colour.
					Material[] mat = new Material[3];
					mat[0] = materialPanou1[Random.Range(0,materialPanou1.Length)];
					mat[1] = materialCuloarePanou1[Random.Range(0,materialCuloarePanou1.Length)];
					mat[2] = mat[1];
					transform.GetChild(i).renderer.materials = mat;
				}
				
				if( gameObject.name == "Panou2(Clone)" ){
					Material[] mat = new Material[3];
					mat[0] = materialPanou2[Random.Range(0,materialPanou2.Length)];
					mat[1] = materialPanou2[Random.Range(0,materialPanou2.Length)];
					// Slot 2 keeps whatever material the child already has there; only the first
					// two slots are drawn, each on its own, so they can differ.
					mat[2] = transform.GetChild(i).renderer.materials[2];
					transform.GetChild(i).renderer.materials = mat;
				}
				
				if( gameObject.name == "Bolovan(Clone)" ){
				}
				
				
				if( gameObject.name == "Bustean(Clone)"){
					// Lighter at higher upgrade levels: at level 1 each child weighs 25, at level
					// 5 only 15; any level outside 1 to 5 leaves the mass as it already is.
					if(LevelManager.generalScript.caroserieUpgrade == 1)
						transform.GetChild(i).rigidbody.mass  = 25;
					if(LevelManager.generalScript.caroserieUpgrade == 2)
						transform.GetChild(i).rigidbody.mass  = 22;
					if(LevelManager.generalScript.caroserieUpgrade == 3)
						transform.GetChild(i).rigidbody.mass  = 20;
					if(LevelManager.generalScript.caroserieUpgrade == 4)
						transform.GetChild(i).rigidbody.mass  = 17;
					if(LevelManager.generalScript.caroserieUpgrade == 5)
						transform.GetChild(i).rigidbody.mass  = 15;
				}
				if( gameObject.name == "Butoi(Clone)"){
					if(LevelManager.generalScript.caroserieUpgrade == 1)
						transform.GetChild(i).rigidbody.mass  = 15;
					if(LevelManager.generalScript.caroserieUpgrade == 2)
						transform.GetChild(i).rigidbody.mass  = 13;
					if(LevelManager.generalScript.caroserieUpgrade == 3)
						transform.GetChild(i).rigidbody.mass  = 11;
					if(LevelManager.generalScript.caroserieUpgrade == 4)
						transform.GetChild(i).rigidbody.mass  = 9;
					if(LevelManager.generalScript.caroserieUpgrade == 5)
						transform.GetChild(i).rigidbody.mass  = 7;
				}
				if( gameObject.name == "Caramizi(Clone)"){
					if(LevelManager.generalScript.caroserieUpgrade == 1)
						transform.GetChild(i).rigidbody.mass  = 8;
					if(LevelManager.generalScript.caroserieUpgrade == 2)
						transform.GetChild(i).rigidbody.mass  = 6;
					if(LevelManager.generalScript.caroserieUpgrade == 3)
						transform.GetChild(i).rigidbody.mass  = 5;
					if(LevelManager.generalScript.caroserieUpgrade == 4)
						transform.GetChild(i).rigidbody.mass  = 3;
					if(LevelManager.generalScript.caroserieUpgrade == 5)
						transform.GetChild(i).rigidbody.mass  = 2;
				}
				if( gameObject.name == "Grinzi(Clone)"){
					if(LevelManager.generalScript.caroserieUpgrade == 1)
						transform.GetChild(i).rigidbody.mass  = 8;
					if(LevelManager.generalScript.caroserieUpgrade == 2)
						transform.GetChild(i).rigidbody.mass  = 6;
					if(LevelManager.generalScript.caroserieUpgrade == 3)
						transform.GetChild(i).rigidbody.mass  = 5;
					if(LevelManager.generalScript.caroserieUpgrade == 4)
						transform.GetChild(i).rigidbody.mass  = 3;
					if(LevelManager.generalScript.caroserieUpgrade == 5)
						transform.GetChild(i).rigidbody.mass  = 2;
				}
			}
		}
		
		for( int i = 0; i < transform.childCount; i ++){
			// Turns the collider of each child's first child back on at every reset, so each child
			// here needs at least one child of its own.
			if( gameObject.name == "ExplosiveArea" ){
				transform.GetChild(i).GetChild(0).collider.enabled = true;
			}
			
			if( gameObject.name == "Boschet" ){
				transform.GetChild(i).renderer.material = materialBoschet[Random.Range(0,materialBoschet.Length)];
			}
			if( gameObject.name == "Panou1" ){
				Material[] mat = new Material[3];
				mat[0] = materialPanou1[Random.Range(0,materialPanou1.Length)];
				mat[1] = materialCuloarePanou1[Random.Range(0,materialCuloarePanou1.Length)];
				mat[2] = mat[1];
				transform.GetChild(i).renderer.materials = mat;
			}
			
			if( gameObject.name == "Panou2" ){
				Material[] mat = new Material[3];
				mat[0] = materialPanou2[Random.Range(0,materialPanou2.Length)];
				mat[1] = materialPanou2[Random.Range(0,materialPanou2.Length)];
				mat[2] = transform.GetChild(i).renderer.materials[2];
				transform.GetChild(i).renderer.materials = mat;
			}
			
			if( gameObject.name == "Bolovan" ){
			}
			
			// Same tables as the clone branch, applied on every call for plain-named objects, so a
			// changed upgrade level takes effect at the next reset.
			if( gameObject.name == "Bustean"){
				if(LevelManager.generalScript.caroserieUpgrade == 1)
					transform.GetChild(i).rigidbody.mass  = 25;
				if(LevelManager.generalScript.caroserieUpgrade == 2)
					transform.GetChild(i).rigidbody.mass  = 22;
				if(LevelManager.generalScript.caroserieUpgrade == 3)
					transform.GetChild(i).rigidbody.mass  = 20;
				if(LevelManager.generalScript.caroserieUpgrade == 4)
					transform.GetChild(i).rigidbody.mass  = 17;
				if(LevelManager.generalScript.caroserieUpgrade == 5)
					transform.GetChild(i).rigidbody.mass  = 15;
			}
			if( gameObject.name == "Butoi"){
				if(LevelManager.generalScript.caroserieUpgrade == 1)
					transform.GetChild(i).rigidbody.mass  = 15;
				if(LevelManager.generalScript.caroserieUpgrade == 2)
					transform.GetChild(i).rigidbody.mass  = 13;
				if(LevelManager.generalScript.caroserieUpgrade == 3)
					transform.GetChild(i).rigidbody.mass  = 11;
				if(LevelManager.generalScript.caroserieUpgrade == 4)
					transform.GetChild(i).rigidbody.mass  = 9;
				if(LevelManager.generalScript.caroserieUpgrade == 5)
					transform.GetChild(i).rigidbody.mass  = 7;
			}
			if( gameObject.name == "Caramizi"){
				if(LevelManager.generalScript.caroserieUpgrade == 1)
					transform.GetChild(i).rigidbody.mass  = 8;
				if(LevelManager.generalScript.caroserieUpgrade == 2)
					transform.GetChild(i).rigidbody.mass  = 6;
				if(LevelManager.generalScript.caroserieUpgrade == 3)
					transform.GetChild(i).rigidbody.mass  = 5;
				if(LevelManager.generalScript.caroserieUpgrade == 4)
					transform.GetChild(i).rigidbody.mass  = 3;
				if(LevelManager.generalScript.caroserieUpgrade == 5)
					transform.GetChild(i).rigidbody.mass  = 2;
			}
			if( gameObject.name == "Grinzi"){
				if(LevelManager.generalScript.caroserieUpgrade == 1)
					transform.GetChild(i).rigidbody.mass  = 8;
				if(LevelManager.generalScript.caroserieUpgrade == 2)
					transform.GetChild(i).rigidbody.mass  = 6;
				if(LevelManager.generalScript.caroserieUpgrade == 3)
					transform.GetChild(i).rigidbody.mass  = 5;
				if(LevelManager.generalScript.caroserieUpgrade == 4)
					transform.GetChild(i).rigidbody.mass  = 3;
				if(LevelManager.generalScript.caroserieUpgrade == 5)
					transform.GetChild(i).rigidbody.mass  = 2;
			}

			// Runs for every child whatever the object's name, putting it back where the first
			// call found it.
			transform.GetChild(i).localPosition				=  pozitie[i];
			transform.GetChild(i).localEulerAngles			=  rotatie[i] ;

		}
	}
}
