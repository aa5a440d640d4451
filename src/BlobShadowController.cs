using UnityEngine;

/// <summary>
/// Sets the blob shadow controller.
/// </summary>
public class BlobShadowController : MonoBehaviour {

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update() {
        transform.position = transform.parent.position + Vector3.up * 8.246965f;
        // Faces straight down, with the parent's forward as its up axis, so the shadow turns with
        // the car.
        transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward);
    }
}
