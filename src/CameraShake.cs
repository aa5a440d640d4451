/*
 * Shakes the main car camera for a set time. ShakeCamera turns off the camera's follow script,
 * saves the camera's local position and starts a countdown. Update then jitters the camera
 * randomly around that saved point until the countdown runs out, and afterwards restores the
 * position and turns the follow script back on.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    public Transform camTransform;

    // How long the object should shake for.
    public float shake;
    private float _shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;


    Vector3 originalPos;

    public void ShakeCamera(){
		camTransform = GameController.Instance.RCCMainCamera.transform;
		GameController.Instance.RCCMainCamera.GetComponent<RCCCarCamera> ().enabled = false;
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }

        _shake = shake;
        originalPos = camTransform.localPosition;
    }


    void Update() {
		
		if (_shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			// With decreaseFactor 1 the shake lasts shake seconds, and with 2 it lasts half as
			// long.
			_shake -= Time.deltaTime * decreaseFactor;
		}
		else 
		{
			_shake = 0f;
            if (camTransform != null)
            {
                camTransform.localPosition = originalPos;
				GameController.Instance.RCCMainCamera.GetComponent<RCCCarCamera> ().enabled = true;
            }
		}
    }
}
