using UnityEngine;

public class EnableCar : MonoBehaviour {

    public GameObject car;
    public GameObject car2;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// These take no arguments and are not called in this class.
    /// </summary>
    void enableCar()
    {
        car.SetActive(true);
    }

    void disableCar()
    {
        car.SetActive(false);
    }

    void enableCar2()
    {
        car2.SetActive(true);
    }

    void disableCar2()
    {
        car2.SetActive(false);
    }
}
