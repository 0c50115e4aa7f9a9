/*
 * Marks this object's position in the Scene view with a small wire sphere, drawn only outside play
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ViewPointBehaviour : MonoBehaviour
{
	public void OnDrawGizmos()
	{
		if(Application.isPlaying == false)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(gameObject.transform.position, 0.1f);
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere(gameObject.transform.position, 0.1f);
		}
	}
}
