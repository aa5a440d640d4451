/*
 * Makes a pressable gear-shift control. On press it plays its position tween forward and asks the
 * race controller to shift up or down, depending on its type. On release it plays the tween back.
 */
using UnityEngine;

public class ShiftController : MonoBehaviour 
{
	public enum ShiftType
		{
		  UP =0,
		  DOWN 
		};
	
	public ShiftType type;
	private TweenPosition _tweenPosition;
	
	// Use this for initialization
	void Start () 
	{
		// OnPress uses this cached tween, so a TweenPosition must be on the same object.
		_tweenPosition = gameObject.GetComponent<TweenPosition>();
	}
	
	void OnPress(bool isDown)
	{
			_tweenPosition.enabled = true;
		
			if (isDown)
			{
				_tweenPosition.PlayForward();
				
				if(type == ShiftType.UP)
				{
					ParallelRaceController.Instance.ShiftGearUP();
				}
				else
				{
					ParallelRaceController.Instance.ShiftGearDown();
				}
			}
			else
			{
				_tweenPosition.PlayReverse();
			}
			
	}
}
