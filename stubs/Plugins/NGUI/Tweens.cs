// Stand-in for the NGUI widget kit's tweens: plain state, nothing is animated. tweenFactor is 0 at
// the start and 1 at the end of the tween.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1;
	public float tweenFactor;

	public void ResetToBeginning() { tweenFactor = 0; }

	public void PlayForward()
	{
		enabled = true;
		tweenFactor = 1;
	}

	public void PlayReverse()
	{
		enabled = true;
		tweenFactor = 0;
	}
}

public class TweenAlpha : UITweener { }

public class TweenPosition : UITweener { }
