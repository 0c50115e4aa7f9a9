/*
 * Shows the engine upgrade state on the garage screen from GeneralScript. The next-level price is
 * white if totalCoinsForSpent covers it and red otherwise, and one child stays active per
 * motorUpgrade level.
 */
using UnityEngine;

public class UpgradeEngine : MonoBehaviour {

	GeneralScript generalScript;
	GameObject enginePrice;
	// Use this for initialization
	void Start () {
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		enginePrice = GameObject.Find ("EnginePrice");
		setUpgradeMotor();
	}
		
	public void setUpgradeMotor()
	{
		// At level 5 there is no next price, so the label is hidden. Below that, enginePriceArray
		// is read at level+1.
		if(generalScript.motorUpgrade+1 > 5)
		{
			enginePrice.SetActive (false);
		}
		else
		if(generalScript.totalCoinsForSpent >= generalScript.enginePriceArray[generalScript.motorUpgrade+1])
		{
			enginePrice.GetComponent<TextMesh>().text = generalScript.enginePriceArray[generalScript.motorUpgrade+1].ToString();
			enginePrice.GetComponent<TextMesh>().renderer.material.color = Color.white;
		}
		else
		{
			enginePrice.GetComponent<TextMesh>().text = generalScript.enginePriceArray[generalScript.motorUpgrade+1].ToString();
			enginePrice.GetComponent<TextMesh>().renderer.material.color = Color.red;
		}
		
		for(int i=0 ; i < transform.childCount ; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);	
		}
		
		
		// Everything is reactivated first, then children from index motorUpgrade onward are
		// hidden, so level 0 hides all of them.
		for(int i=0 ; i < transform.childCount ; i++)
		{
			if(generalScript.motorUpgrade-1 < i)
			{
				transform.GetChild(i).gameObject.SetActive(false);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
