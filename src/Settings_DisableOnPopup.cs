/*
 * Disables every clickable control found under this object while the settings menu is shown, and
 * re-enables them when it hides. The controls are collected once in Awake, and the menu's events
 * are subscribed only while this component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Settings_DisableOnPopup : MonoBehaviour {
	public SettingsMenu settingsMenu;
	private List<IControlClickable> _clickableControls;
	
	void Awake() {
		_clickableControls = new List<IControlClickable>();
		
		foreach (var control in gameObject.GetComponentsInChildren<MonoBehaviour>()) {
			if (control is IControlClickable) {
				_clickableControls.Add(control as IControlClickable);
			}
		}
	}
	
	void OnEnable() {
		settingsMenu.onShowPopup += OnPopup;
		settingsMenu.onHidePopup += OffPopup;
	}
	
	void OnDisable() {
		settingsMenu.onShowPopup -= OnPopup;
		settingsMenu.onHidePopup -= OffPopup;
	}
	
	
	private void OnPopup() {
		foreach(var controll in _clickableControls) {
			controll.SetEnabled(false);
		}
	}
	
	private void OffPopup() {
		foreach(var controll in _clickableControls) {
			controll.SetEnabled(true);
		}
	}
}
