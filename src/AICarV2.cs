using UnityEngine;

/// <summary>
/// The lap race's computer driver on a car prefab; a drag race swaps it for AICarV2Parallel.
/// </summary>
public class AICarV2 : MonoBehaviour {
}
