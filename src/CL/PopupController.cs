/*
 * Drives one modal popup that has a title, a message and four buttons: an OK/Cancel pair, a single
 * OK and a single Cancel. Each showPopup* method stores texts, callbacks and visibility flags in
 * the public fields, then calls showPopup. showPopup activates this object, looks up its children
 * by fixed paths, shows or hides each button, writes the labels and plays the window's "Show"
 * animation. A click handler runs its stored EventDelegate, if one is set, and then deactivates
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CL {
	public class PopupController : MonoBehaviour {
		/// <summary>
		/// These public fields hold the popup's pending state. The show methods overwrite them and
		/// showPopup reads them, so values set in the Inspector take effect when showPopup is
		/// called directly.
		/// </summary>
		public string titleText = "Popup Title";
		public string messageText = "Popup Message";
		
		public string okButtonText = "OK";
		public string cancelButtonText = "Cancel";
		
		/// <summary>
		/// These four flags decide which buttons showPopup activates. Each show method sets one
		/// layout: both pair buttons, only the single OK, or only the single Cancel.
		/// </summary>
		public bool okButtonEnabled = false;
		public bool cancelButtonEnabled = false;
		
		public bool okSingleButtonEnabled = true;
		public string okSingleButtonText = "OK";
		public bool cancelSingleButtonEnabled = false;
		public string cancelSingleButtonText = "Cancel";

		/// <summary>
		/// The matching click handler runs this callback. When it is null, the click only closes
		/// the popup.
		/// </summary>
		public EventDelegate onClickOk;
		public EventDelegate onClickCancel;
		
		public EventDelegate onClickOkSingle;
		public EventDelegate onClickCancelSingle;
		
		/// <summary>
		/// These references are filled on every showPopup call and stay null until the first one,
		/// so hidePopup and the label setters depend on showPopup having run.
		/// </summary>
		private GameObject _popupPanel;
		private GameObject _popupWindow;
		
		private GameObject _popupTitle;
		private GameObject _popupText;
		
		private GameObject _popupOkButton;
		private GameObject _popupCancelButton;
		
		private GameObject _popupOkSingleButton;
		private GameObject _popupCancelSingleButton;
		
		/// <summary>
		/// GameObject.Find only returns active objects, so "UI Root" must be active. Transform.Find
		/// also searches inactive children, so the popup panel can be reached while it is hidden.
		/// </summary>
		public static PopupController popup {
			get {
				GameObject popup = GameObject.Find("UI Root").transform.Find("Panel - Popup").gameObject;
				
				if(popup != null) {
					return popup.GetComponent<PopupController>();
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// Shows the two-button layout. The single-button texts and callbacks keep their old values
		/// but are not used, because those buttons get hidden.
		/// </summary>
		public void showPopupOkCancel (string title, string message, string okText, string cancelText, EventDelegate okDelegate, EventDelegate cancelDelegate) {
			titleText = title;
			messageText = message;
			
			okButtonText = okText;
			cancelButtonText = cancelText;
			
			onClickOk = okDelegate;
			onClickCancel = cancelDelegate;

			okButtonEnabled = true;
			cancelButtonEnabled = true;

			okSingleButtonEnabled = false;
			cancelSingleButtonEnabled = false;
			
			showPopup();
		}
		
		/// <summary>
		/// Only the single OK button is shown. okButtonText and onClickOk keep their previous
		/// values.
		/// </summary>
		public void showPopupOkSingle (string title, string message, string okText, EventDelegate okDelegate) {
			titleText = title;
			messageText = message;
			
			okSingleButtonText = okText;
			
			onClickOkSingle = okDelegate;
			
			okButtonEnabled = false;
			cancelButtonEnabled = false;
			
			okSingleButtonEnabled = true;
			cancelSingleButtonEnabled = false;

			showPopup();
		}
		
		public void showPopupCancelSingle (string title, string message, string cancelText, EventDelegate cancelDelegate) {
			titleText = title;
			messageText = message;
			
			cancelSingleButtonText = cancelText;
			
			onClickCancelSingle = cancelDelegate;
			
			okButtonEnabled = false;
			cancelButtonEnabled = false;
			
			okSingleButtonEnabled = false;
			cancelSingleButtonEnabled = true;
			
			showPopup();
		}
		
		/// <summary>
		/// Child references are looked up again on every call. A path that does not match the
		/// hierarchy gives a null Transform, and reading .gameObject from it throws.
		/// </summary>
		public void showPopup () {
			this.gameObject.SetActive(true);

			_popupPanel = this.gameObject;
			// The path has to match the scene hierarchy character for character, including the
			// double space before "Window".
			_popupWindow = _popupPanel.transform.FindChild("GameObject - Window/Texture -  Window").gameObject;
			
			_popupTitle = _popupWindow.transform.FindChild("Label - Title").gameObject;
			_popupText = _popupWindow.transform.FindChild("Label - Text").gameObject;

			_popupOkButton = _popupWindow.transform.FindChild("Texture - Ok Button").gameObject;
			_popupCancelButton = _popupWindow.transform.FindChild("Texture - Cancel Button").gameObject;
			
			_popupOkSingleButton = _popupWindow.transform.FindChild("Texture - Ok Single").gameObject;
			_popupCancelSingleButton = _popupWindow.transform.FindChild("Texture - Cancel Single").gameObject;

			if(okButtonEnabled) {
				showOkButton();
			}
			else {
				hideOkButton();
			}
			
			if(cancelButtonEnabled) {
				showCancelButton();
			}
			else {
				hideCancelButton();
			}
			
			if(okSingleButtonEnabled) {
				showOkSingleButton();
			}
			else {
				hideOkSingleButton();
			}
			
			if(cancelSingleButtonEnabled) {
				showCancelSingleButton();
			}
			else {
				hideCancelSingleButton();
			}

			// Labels are written after the visibility toggles. Each button-text setter only runs
			// for an enabled, and therefore active, button.
			setTitle(titleText);
			setText(messageText);

			setOkButtonText(okButtonText);
			setCancelButtonText(cancelButtonText);

			setOkSingleButtonText(okSingleButtonText);
			setCancelSingleButtonText(cancelSingleButtonText);

			// The window object needs an Animation component that has a clip named "Show".
			_popupWindow.GetComponent<Animation>().Play("Show");
		}

		/*
		 * Button Click Callbacks
		 */
		public void onOkButtonClick () {
			// The single delegate is wrapped in a list because EventDelegate.Execute takes a list.
			// The callback runs before the panel is deactivated.
			if(onClickOk != null) {
				EventDelegate.Execute(new List<EventDelegate>() { onClickOk });
			}
			
			hidePopup();
		}
		
		public void onCancelButtonClick () {
			if(onClickCancel != null) {
				EventDelegate.Execute(new List<EventDelegate>() { onClickCancel });
			}
			
			hidePopup();
		}
		
		public void onOkSingleButtonClick () {
			if(onClickOkSingle != null) {
				EventDelegate.Execute(new List<EventDelegate>() { onClickOkSingle });
			}
			
			hidePopup();
		}
		
		public void onCancelSingleButtonClick () {
			if(onClickCancelSingle != null) {
				EventDelegate.Execute(new List<EventDelegate>() { onClickCancelSingle });
			}
			
			hidePopup();
		}

		/// <summary>
		/// Only the panel is deactivated. The stored texts, flags and callbacks remain, so a later
		/// argument-less showPopup shows the same popup again.
		/// </summary>
		public void hidePopup () {
			_popupPanel.SetActive(false);
		}

		/*
		 * Button Visibility Functions
		 */
		private void showOkButton () {
			_popupOkButton.SetActive(true);
		}

		private void showCancelButton () {
			_popupCancelButton.SetActive(true);
		}
		
		private void showOkSingleButton () {
			_popupOkSingleButton.SetActive(true);
		}
		
		private void showCancelSingleButton () {
			_popupCancelSingleButton.SetActive(true);
		}

		private void hideOkButton () {
			_popupOkButton.SetActive(false);
		}

		private void hideCancelButton () {
			_popupCancelButton.SetActive(false);
		}
		
		private void hideOkSingleButton () {
			_popupOkSingleButton.SetActive(false);
		}
		
		private void hideCancelSingleButton () {
			_popupCancelSingleButton.SetActive(false);
		}

		/*
		 * Label Text Functions
		 */
		private void setTitle (string title) {
			_popupTitle.GetComponent<UILabel>().text = title;
		}

		private void setText (string text) {
			_popupText.GetComponent<UILabel>().text = text;
		}

		/// <summary>
		/// GetComponentInChildren skips inactive objects by default. Checking the flag makes sure
		/// the button was activated just before, so its label can be found.
		/// </summary>
		private void setOkButtonText (string text) {
			if(okButtonEnabled) {
				_popupOkButton.GetComponentInChildren<UILabel>().text = text;
			}
		}

		private void setCancelButtonText (string text) {
			if(cancelButtonEnabled) {
				_popupCancelButton.GetComponentInChildren<UILabel>().text = text;
			}
		}
		
		private void setOkSingleButtonText (string text) {
			if(okSingleButtonEnabled) {
				_popupOkSingleButton.GetComponentInChildren<UILabel>().text = text;
			}
		}
		
		private void setCancelSingleButtonText (string text) {
			if(cancelSingleButtonEnabled) {
				_popupCancelSingleButton.GetComponentInChildren<UILabel>().text = text;
			}
		}
	}
}
