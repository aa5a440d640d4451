/*
 * Holds settings for spawning AI cars. initNewAICar picks a car number from the loaded level's
 * name, loads the prefab named "Car" plus that number from Resources, and instantiates it at
 * height -2000 with a generated name.
 */
using UnityEngine;
using SimpleSQL;

public class DynamicCarsAdded : MonoBehaviour {

	public GameObject[] carAIList;
	float counterTime;
	
	float waitTime=5;
	Camera cameraInfo;
	int maxDynamicCars=15;
	int localLapCounter=0;
	public int currentLap=0;
	public GameObject[] carPlayerList;
	TextMesh lapInfo;

	int carID;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}


	GameObject initNewAICar(){
		Vector3 newAIPosition = new Vector3(0f,-2000f,0f);

		if(Application.loadedLevelName=="LEVEL_0_0_2"){
			// Random.Range over floats returns a value from 11 to 15, which is then rounded, so
			// ids 11 to 15 can come out.
			carID=Mathf.RoundToInt(Random.Range(11f,15f));
		}else{

			carID=Mathf.RoundToInt(Random.Range(1f,10f));
			// On every other level, ids 2 and 8 are replaced by 1, so id 1 is picked more often
			// than the rest.
			if(carID==2 || carID==8){
				carID=1;
			}
		}

		if(Application.loadedLevelName=="LEVEL_0_0_1"){
			if(carID==2 || carID==8){
				carID=1;
			}
		}

		GameObject theGameObject = (GameObject)Instantiate(Resources.Load("Car"+carID), newAIPosition, Quaternion.identity);
		// The name joins the frame's delta time times 100000 with the car id; for example, a delta
		// of 0.0167 s and car 3 give "Car1670_D_3".
		theGameObject.transform.name="Car"+Mathf.RoundToInt((Time.deltaTime*100000))+"_D_"+carID;
		return theGameObject;
	}
}
