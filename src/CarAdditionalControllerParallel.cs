using UnityEngine;

/// <summary>
/// Marks the player's car of a drag race; ParallelRaceController adds it in place of
/// CarAdditionalController.
/// </summary>
public class CarAdditionalControllerParallel : MonoBehaviour {
}
