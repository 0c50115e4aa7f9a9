/*
 * Keeps active only the Motor, Caroserie and wheel objects that match GeneralScript's upgrade
 * levels. Every child is reactivated first because GameObject.Find only finds active objects; a
 * missing name makes SetActive throw.
 */
using UnityEngine;

public class EnableDisableParts : MonoBehaviour {
	private GeneralScript generalScript;

	void Start () {
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
	}
	public void  EnableDisable (){
		for(int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild(i).gameObject.SetActiveRecursively (true);
		}

	    for (int i = 1; i <= 5; i++)
		{

			// Below 4, the higher numbers are hidden: motorUpgrade 2 hides Motor3 to Motor5. At 4
			// or 5, every other Motor is hidden: 4 hides Motor1 to Motor3 and Motor5.
			if(generalScript.motorUpgrade < 4 && generalScript.motorUpgrade + i <= 5){

				GameObject.Find ("Motor" + (generalScript.motorUpgrade+i)).SetActive(false);
			}
			else if(i!=generalScript.motorUpgrade && generalScript.motorUpgrade >= 4) {
				GameObject.Find ("Motor" + i).SetActive(false);
			}

			if (i != generalScript.caroserieUpgrade)
			{
				GameObject.Find ("Caroserie" + i).SetActive(false);
			}
		}
		
		//Roti
		for (int i = 1; i <= 5; i++)
		{
			if (i != generalScript.rotiUpgrade)
			{
				GameObject.Find ("RoataFL" + i).SetActive(false);
				GameObject.Find ("RoataRL" + i).SetActive(false);
				GameObject.Find ("RoataFR" + i).SetActive(false);
				GameObject.Find ("RoataRR" + i).SetActive(false);
			}
		}
	}	
	
	void Update () {
	
	}

}
