/*
 * Shows and hides a settings panel by turning each child of this object on or off. A settings
 * control opens it and a close control closes it. It raises show and hide events for scripts that
 * lock other controls, and Start hides the panel at launch.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour, IPopupable {
	
	public static SettingsMenu Instance;
	public GameObject[] GUIElements;
	public GameObject SettingsButtonObject;
	public GameObject CloseButtonObject;
	
	private IControlClickable _settingsButton;
	private IControlClickable _closeButton;
	
	
	public event EventHandler onShowPopup;
	public event EventHandler onHidePopup;
	
	
	void Awake() {
		Instance = this;
		
		// Whatever is assigned to GUIElements in the inspector is replaced here by the direct
		// children.
		GUIElements = new GameObject[transform.childCount];
		for (int i = 0; i < GUIElements.Length; i++) {
			GUIElements[i] = transform.GetChild(i).gameObject;
		}
		
		foreach(var componment in SettingsButtonObject.GetComponents<MonoBehaviour>()) {
			if (componment is IControlClickable) {
				// If several components on the object implement IControlClickable, the last one
				// found is used.
				_settingsButton = componment as IControlClickable;
			}
		}
		
		foreach(var componment in CloseButtonObject.GetComponents<MonoBehaviour>()) {
			if (componment is IControlClickable) {
				_closeButton = componment as IControlClickable;
			}
		}
	}
	
	void Start() {
		_settingsButton.onClick += ShowMenu;
		_closeButton.onClick += HideMenu;
		
		HideMenu();
	}
	
	void OnDestroy() {
		_settingsButton.onClick -= ShowMenu;
		_closeButton.onClick -= HideMenu;
	}
	
	public void ShowMenu() {
		foreach(var i in GUIElements) {
			i.SetActive(true);
		}
		OnShowPopup();
	}
	
	public void HideMenu() {
		foreach(var i in GUIElements) {
			i.SetActive(false);
		}
		OnHidePopup();
	}
	
	private void OnShowPopup() {
		if (onShowPopup != null) {
			onShowPopup();
		}
	}
	
	private void OnHidePopup() {
		if (onHidePopup != null) {
			onHidePopup();
		}
	}
}
