/*
 * Keeps the wheels section of the garage in step with GeneralScript.rotiUpgrade and the coin
 * total. It colours the next price label by affordability and shows one child per level owned.
 */
using UnityEngine;

public class UpgradeWheels : MonoBehaviour {

	GeneralScript generalScript;
	GameObject wheelsPrice;
	// Use this for initialization
	void Start () {
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		wheelsPrice = GameObject.Find ("WheelsPrice");
		setUpgradeWheels();
	}
	
	public void setUpgradeWheels()
	{
		if(generalScript.rotiUpgrade+1 > 5)
		{
			wheelsPrice.SetActive (false);
		}
		else
		if(generalScript.totalCoinsForSpent >= generalScript.wheelsPriceArray[generalScript.rotiUpgrade+1])
		{
			wheelsPrice.GetComponent<TextMesh>().text = generalScript.wheelsPriceArray[generalScript.rotiUpgrade+1].ToString();
			wheelsPrice.GetComponent<TextMesh>().renderer.material.color = Color.white;
		}
		else
		{
			wheelsPrice.GetComponent<TextMesh>().text = generalScript.wheelsPriceArray[generalScript.rotiUpgrade+1].ToString();
			wheelsPrice.GetComponent<TextMesh>().renderer.material.color = Color.red;
		}
		
		for(int i=0 ; i < transform.childCount ; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);	
		}
		
		
		// With rotiUpgrade 2, children 0 and 1 stay active and any child from index 2 up is
		// hidden.
		for(int i=0 ; i < transform.childCount ; i++)
		{
			if(generalScript.rotiUpgrade-1 < i)
			{
				transform.GetChild(i).gameObject.SetActive(false);	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
