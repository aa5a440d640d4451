/*
 * Acts as a pickup. When an object tagged Player enters the trigger while RepairObject is visible,
 * both renderers are hidden, GameController.Instance.objectCaptured becomes 3, itemsCounter
 * increments, and OnRepairObjectCaptured is raised.
 */
using UnityEngine;

public class TriggerRepairObject : MonoBehaviour {

    bool catchObject = false;
    public GameObject RepairObject;

    public int itemsCounter = 0;
    bool coroutineRunning = false;
    AudioSource audioSourceObject;

    public delegate void RepairObjectCaptured();
    public static event RepairObjectCaptured OnRepairObjectCaptured;

    void OnTriggerEnter(Collider other) {        

        // Hiding RepairObject in showInfoRepair makes this check fail on later entries, so each
        // showing yields one capture.
        if (RepairObject.renderer.enabled && other.CompareTag("Player")) {
            catchObject = true;
            transform.renderer.enabled = false;            
            showInfoRepair();
            // Runs after showInfoRepair, so subscribers already see objectCaptured as 3.
            if (OnRepairObjectCaptured != null)
            {
                OnRepairObjectCaptured();
            }  
        }

    }

    void OnTriggerExit(Collider other) {

        if (other.CompareTag("Player")) {            
            catchObject = false;
        }
    }

    void showInfoRepair() {

        GameController.Instance.objectCaptured = 3;

        // itemsCounter is per instance, not shared between pickups.
        itemsCounter++;        
        catchObject = false;
        RepairObject.renderer.enabled = false;       
        
    }
}
