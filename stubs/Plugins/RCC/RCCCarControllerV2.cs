// Stand-in for the RCC car physics plug-in's car controller: the settings the race scripts write and
// the gear events they listen to, as plain state. Nothing is simulated: the car moves only when its
// transform is set, and speed stays what the host sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public enum WheelType { FWD, RWD, AWD }
	public enum DashboardType { None, NGUIDashboard }

	public delegate void CarGearChange(int delay, bool isShiftUp);
	public delegate void SuggestShift();
	// No gearbox is simulated, so nothing here raises these four.
#pragma warning disable 67
	public static event CarGearChange OnCarGearChange;
	public static event SuggestShift OnSuggestShiftGear;
	public static event SuggestShift OnSuggestShiftGearOutOfPerfect;
	public static event SuggestShift OnSuggestHideIndicator;
#pragma warning restore 67

	public bool canControl = true, AIController, automaticGear = true, ParallelRace, mobileController;
	public bool useAccelerometerForSteer, steeringWheelControl, dashBoard;
	public float minEngineRPM, maxEngineRPM, engineTorque, gearShiftRate, maxspeed, brake, AIController_TorquePower;
	public float minimumRPMNeedleAngle, maximumRPMNeedleAngle, speed;
	public float[] gearSpeed = new float[0];
	public WheelType _wheelTypeChoise;
	public DashboardType _dashboardType;
	public GameObject SteeringWheel, NGUIRPMNeedle, NGUIKMHNeedle, NGUIGear;
	public RCCNGUIController brakePedal;
	public RCCDashboardInputs NGUIInputs;
	public bool engineRunning = true;

	/// <summary>Six gears, each topping out at an equal share of maxspeed.</summary>
	public void EngineCurveInit()
	{
		gearSpeed = new float[6];
		for (int i = 0; i < gearSpeed.Length; i++) gearSpeed[i] = maxspeed * (i + 1) / gearSpeed.Length;
	}

	/// <summary>No wheels are simulated.</summary>
	public void AdjustSuspension(float distance) { }

	public void StopEngineSound()
	{
		engineRunning = false;
		AudioSource engine = GetComponent<AudioSource>();
		if (engine != null) engine.Stop();
	}
}
