/*
 * Builds a scrolling mountain backdrop. On start it picks a mountain material by scene name or
 * current world and places two Mesh_HighLands copies 700 units apart under this object. It then
 * keeps adding copies ahead as the player moves right.
 */
using UnityEngine;

public class TitleScreenBackGround : MonoBehaviour {

	bool generated;
	GameObject mesh1,mesh2,meshToGenerate;
	public GameObject player;

	Material newMat;
	int countMesh = 1;
	void Awake()
	{
	}
	void Start () {
		// The Main and Interfaces scenes always use the first material whatever the world. A world
		// other than 1–3 leaves newMat null.
		if(Application.loadedLevelName == "Main" || Application.loadedLevelName == "Interfaces")
			newMat = Resources.Load("Mountains/Mesh1",typeof(Material)) as Material;	
		else if(LevelSelectManager.currentworld == 1)
			newMat = Resources.Load("Mountains/Mesh1",typeof(Material)) as Material;	
		else if(LevelSelectManager.currentworld == 2)
			newMat = Resources.Load("Mountains/Mesh2",typeof(Material)) as Material;	
		else if(LevelSelectManager.currentworld == 3)
			newMat = Resources.Load("Mountains/Mesh3",typeof(Material)) as Material;	

		mesh1 = Instantiate(Resources.Load("Mesh_HighLands")) as GameObject;
		mesh1.renderer.material = newMat;
		mesh1.transform.parent = transform;
		mesh1.transform.position = new Vector3(0,-120,476);
		
		mesh2 = Instantiate(Resources.Load("Mesh_HighLands")) as GameObject;
		mesh2.renderer.material = newMat;
		mesh2.transform.parent = transform;
		mesh2.transform.position = new Vector3(700,-120,476);
	}

	// Update is called once per frame
	void Update () {
	
		// Each 300 units of player travel adds one mesh at (countMesh+1)*700: at x 300 the third
		// copy goes to 1400, and at x 600 the fourth goes to 2100.
		if(player.transform.position.x >= 300 * countMesh && !generated)
		{
			meshToGenerate = Instantiate(Resources.Load("Mesh_HighLands")) as GameObject;
			meshToGenerate.renderer.material = newMat;
			meshToGenerate.transform.parent = transform;
			meshToGenerate.transform.position = new Vector3((countMesh+1) * 700,-120,476);
			generated = true;
			countMesh++;
		}

		generated = false;
	}
}
