/*
 * Shows an exit popup when Escape is pressed and subscribes empty handlers to the promo code
 * events.
 */
using UnityEngine;
using System.Collections;

public class testController : MonoBehaviour {
	/// <summary>
	/// Time in seconds, 0.75, before the coroutine clears the recent-press flag.
	/// </summary>
	private const float _TIME_TO_ENABLE_ESCAPE_KEY = 0.75f;
	
	private bool _escapeKeyPressedRecently;

	private ExitPopup _exitPopup;
	public 	UIPanel exitPopupPanel;

	void Start () {
		// exitPopupPanel has to be assigned and carry an ExitPopup component, otherwise Update
		// throws on the first Escape press.
		_exitPopup = exitPopupPanel.GetComponent<ExitPopup>();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// A press with no popup showing opens it and blocks this branch for 0.75 seconds.
			// Other presses close a showing popup, or show it again.
			if(!_escapeKeyPressedRecently && !_exitPopup.isPopupEnabled()) {
				Debug.Log("ESCAPE: showPopup()");
				_escapeKeyPressedRecently = true;
				StartCoroutine(enableEscapeKeyDelayed(_TIME_TO_ENABLE_ESCAPE_KEY));

				_exitPopup.showPopup();
			}
			else if(_exitPopup.isPopupEnabled()) {
				_exitPopup.closePopup();
			}
			else {
				_exitPopup.showPopup();
			}
		}
	}

	/// <summary>
	/// Clears the flag once the delay has passed, which allows the first branch to run again.
	/// </summary>
	private IEnumerator enableEscapeKeyDelayed (float delayTime)
	{
	    yield return new WaitForSeconds(delayTime);
		_escapeKeyPressedRecently = false;
	}

	/// <summary>
	/// Each subscription is removed in OnDisable, so the static events never keep a disabled
	/// instance attached.
	/// </summary>
	void OnEnable()
	{
		EventPromoCodes.promoCodeExchanged += promoCodeExchanged;
		EventPromoCodes.promoCodeFailedToExchange += promoCodeFailedToExchange;
	}

	void OnDisable()
	{
		EventPromoCodes.promoCodeExchanged -= promoCodeExchanged;
		EventPromoCodes.promoCodeFailedToExchange -= promoCodeFailedToExchange;
	}

	/// <summary>
	/// Both handlers are currently empty, so exchange results are received but ignored.
	/// </summary>
	public void promoCodeExchanged ()
	{
	}

	public void promoCodeFailedToExchange ()
	{
	}
}
