// Stand-in for the blur image effect on the race cameras: nothing is drawn, only enabled and
// disabled.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
