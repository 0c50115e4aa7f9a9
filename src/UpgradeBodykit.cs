/*
 * Refreshes the garage's bodykit display from the shared GeneralScript state. It shows the price
 * of the next level in white when affordable and red when not, and one child object per level
 * already bought.
 */
using UnityEngine;

public class UpgradeBodykit : MonoBehaviour {
	
	GeneralScript generalScript;
	GameObject bodykitPrice;
	// Use this for initialization
	void Start () {
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		bodykitPrice = GameObject.Find ("BodykitPrice");
		setUpgradeBodykit();
	}
	
	public void setUpgradeBodykit()
	{
		// Levels run up to 5, so bodykitPriceArray needs entries through index 5. At level 5 the
		// price label is hidden.
		if(generalScript.caroserieUpgrade+1 > 5)
		{
			bodykitPrice.SetActive (false);
		}
		else
		if(generalScript.totalCoinsForSpent >= generalScript.bodykitPriceArray[generalScript.caroserieUpgrade+1])
		{
			bodykitPrice.GetComponent<TextMesh>().text = generalScript.bodykitPriceArray[generalScript.caroserieUpgrade+1].ToString();
			bodykitPrice.GetComponent<TextMesh>().renderer.material.color = Color.white;
		}
		else
		{
			bodykitPrice.GetComponent<TextMesh>().text = generalScript.bodykitPriceArray[generalScript.caroserieUpgrade+1].ToString();
			bodykitPrice.GetComponent<TextMesh>().renderer.material.color = Color.red;
		}
		
		for(int i=0 ; i < transform.childCount ; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);	
		}
		
		
		for(int i=0 ; i < transform.childCount ; i++)
		{
			// Children with an index below the level stay active: at level 3, children 0–2 show
			// and the rest are hidden.
			if(generalScript.caroserieUpgrade-1 < i)
			{
				transform.GetChild(i).gameObject.SetActive(false);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
