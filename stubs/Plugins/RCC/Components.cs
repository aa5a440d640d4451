// Stand-in for the RCC car physics plug-in's camera, dashboard input, touch control and drift
// components: empty, they are only found, replaced and removed.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour { }

public class RCCDashboardInputs : MonoBehaviour { }

public class RCCNGUIController : MonoBehaviour { }

public class RCCDriftController : MonoBehaviour { }
