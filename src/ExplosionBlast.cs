using UnityEngine;

/// <summary>
/// A one-shot blast that pushes every rigidbody within radius and removes itself after two seconds.
/// </summary>
public class ExplosionBlast : MonoBehaviour {

	public int force = 3;
	public int radius = 10;
	
	// Use this for initialization
	void Start () 
	{
		for(int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild(i).gameObject.SetActive (true);
		}
		
		// get the position of the blast
		Vector3 explosionPos = transform.position;
		
		// get colliders within the radius given
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		
		foreach(Collider c in colliders )
		{
			// check if the object has a rigidbody
			if(c.rigidbody)
			{
				// Upward modifier 6 lifts objects as well as pushing them away from the centre.
				c.rigidbody.AddExplosionForce(force,explosionPos,radius,6f);
			}
		}
		
		Destroy (gameObject,2f);
	}

}
