/*
 * Acts as a pickup. When an object tagged Player enters the trigger while MoreSecondsObject is
 * visible, both renderers are hidden, GameController.Instance.objectCaptured is set to 1,
 * itemsCounter is incremented, and OnMoreSecondsCaptured is raised.
 */
using UnityEngine;

public class TriggerMoreSecondosObject : MonoBehaviour {

    bool catchObject = false;
    public GameObject MoreSecondsObject;

    public int itemsCounter = 0;
    bool coroutineRunning = false;
    AudioSource audioSourceObject;

    public delegate void MoreSecondsCaptured();
    public static event MoreSecondsCaptured OnMoreSecondsCaptured;
    
    void OnTriggerEnter(Collider other) {
        Debug.Log("Objeto Colision: " + other.tag);

        // After the first capture MoreSecondsObject is hidden, so further entries are ignored
        // until something shows it again.
        if (MoreSecondsObject.renderer.enabled && other.CompareTag("Player")) {
            catchObject = true;
            transform.renderer.enabled = false;            
            showInfoMoreSeconds();
            // Raised after showInfoMoreSeconds, so handlers already see objectCaptured as 1.
            if (OnMoreSecondsCaptured != null)
            {
                OnMoreSecondsCaptured();
            }        
        }

    }

    void OnTriggerExit(Collider other) {

        if (other.CompareTag("Player")) {            
            catchObject = false;
        }
    }

    void showInfoMoreSeconds() {

        GameController.Instance.objectCaptured = 1;

        // Because of the visibility guard, itemsCounter only grows once per time the object is
        // shown.
        itemsCounter++;        
        catchObject = false;
        MoreSecondsObject.renderer.enabled = false;        
    }
}
