/*
 * Wakes the car's physics when the parallel race starts, through a static event it listens to only
 * while enabled, and sets the height of an optional shadowplane child.
 */
using UnityEngine;
public class AICarV2Parallel : MonoBehaviour
{
	// Attributes
	// Components Attached
	public GameObject shadowedPlane;
	
	private void OnEnable()
	{
		ParallelRaceController.OnStartRace += HandleOnStartRace;
	}
	private void HandleOnStartRace ()
	{
		rigidbody.isKinematic = false;
	}
	private void OnDisable()
	{
		// Pairs with OnEnable so a disabled car ignores the static event.
		ParallelRaceController.OnStartRace -= HandleOnStartRace;

	}
	
	void Awake()
	{
	}
	void Start()
	{
		if(transform.FindChild("shadowplane")!= null)
		{
			shadowedPlane = transform.FindChild("shadowplane").gameObject;	
			
			// Adjust shadowedPlane position in height
			Transform ShadowedPlaneTransform = transform.FindChild("shadowplane");
			// Only the height changes: (1, 0.5, 2) becomes (1, 0.03, 2).
			ShadowedPlaneTransform.localPosition = new Vector3(ShadowedPlaneTransform.localPosition.x, 0.03f,ShadowedPlaneTransform.localPosition.z);
		}
	}
	
	void reset()
	{
	}
	void FixedUpdate()
	{
	}
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
	
	void OnTriggerExit(Collider other)
	{
	}
}
