using UnityEngine;

/// <summary>
/// The menu's message popup: title, text, one or two buttons and an optional close button. A
/// button's tap hides the popup before its callback runs, so the callback may show the next one.
/// </summary>
public class PopupController : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel textLabel;
	public UIButton button1;
	public UIButton button2;
	public UILabel button1Label;
	public UILabel button2Label;
	public UIButton closeButton;

	public delegate void ButtonClick();
	public ButtonClick onButton1Click;
	public ButtonClick onButton2Click;

	private GameObject _popup;

	private static PopupController _instance = null;

	void Awake() {
		_instance = this;
		_popup = transform.GetChild(0).gameObject;
		_popup.SetActive(false);
	}

	public static PopupController Instance {
		get {
			if(_instance == null) {
				Debug.LogError("ERROR: No se puede llamar a la instancia de PopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de PopupController. Una causa probable es que se esté llamando a PopupController desde un método Awake.");
			}
			return _instance;
		}
	}

	/// <summary>
	/// Button 2 shows only with a caption; the close button only when asked.
	/// </summary>
	public void show(string title, string text, bool closeButton, string button1Text, string button2Text = null) {
		titleLabel.text = title;
		textLabel.text = text;
		button1Label.text = button1Text;
		button2Label.text = button2Text ?? string.Empty;
		this.closeButton.gameObject.SetActive(closeButton);
		button2.gameObject.SetActive(!string.IsNullOrEmpty(button2Text));
		_popup.SetActive(true);
	}

	public void onButton1Tap() {
		hide();
		if(onButton1Click != null) {
			onButton1Click();
		}
	}

	public void onButton2Tap() {
		hide();
		if(onButton2Click != null) {
			onButton2Click();
		}
	}

	public void onCloseTap() {
		buttonCloseAction();
	}

	public void buttonCloseAction() {
		hide();
		onButton1Click = null;
		onButton2Click = null;
	}

	private void hide() {
		_popup.SetActive(false);
	}
}
