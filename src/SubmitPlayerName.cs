/*
 * onSubmit logs the name held by CodeDataResults on /GUI/Camera, deselects the /GUI/Container
 * input, then copies that name into UIInput.current.
 */
using UnityEngine;

public class SubmitPlayerName : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void onSubmit() { 
        Debug.Log("Datos Enviados. Player Name: " + GameObject.Find("/GUI/Camera").GetComponent<CodeDataResults>().playerNameVar.text);
        GameObject.Find("/GUI/Container").GetComponent<UIInput>().isSelected = false;
        UIInput.current.value = GameObject.Find("/GUI/Camera").GetComponent<CodeDataResults>().playerNameVar.text;
    }
}
