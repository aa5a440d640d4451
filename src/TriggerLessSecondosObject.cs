/*
 * Acts as a pickup. When an object tagged Player enters the trigger while LessSecondsObject is
 * visible, both renderers are hidden, GameController.Instance.objectCaptured is set to 2, and the
 * static OnLessSecondsCaptured event is raised.
 */
using UnityEngine;

public class TriggerLessSecondosObject : MonoBehaviour {

    bool catchObject = false;
    public GameObject LessSecondsObject;

    public int itemsCounter = 0;
    bool coroutineRunning = false;


    public delegate void LessSecondsCaptured();
    public static event LessSecondsCaptured OnLessSecondsCaptured;

    void OnTriggerEnter(Collider other) {
        Debug.Log("Objeto Colision: " + other.tag);

        // Gating on LessSecondsObject's visible renderer makes capture one-shot:
        // ShowInfoLessSeconds disables it, so later entries do nothing while it stays hidden.
        if (LessSecondsObject.renderer.enabled && other.CompareTag("Player")) {
            catchObject = true;
            transform.renderer.enabled = false;
            ShowInfoLessSeconds();
            // objectCaptured was already set in ShowInfoLessSeconds, so handlers see the value 2.
            if (OnLessSecondsCaptured != null)
            {
                OnLessSecondsCaptured();
            }        
        }

    }

    void OnTriggerExit(Collider other) {

        if (other.CompareTag("Player")) {            
            catchObject = false;
        }
    }

    void ShowInfoLessSeconds() {

        GameController.Instance.objectCaptured = 2;

        catchObject = false;
        LessSecondsObject.renderer.enabled = false;        
    }
}
