/*
 * While any listed popup is shown, disables every registered menu control that is not inside a
 * popup object. When a popup hides, it re-enables all registered controls. In Awake it collects
 * clickable controls from each popup object's children and popup sources from the popup objects
 * themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenu_DisableOnPopup : MonoBehaviour {
	public GameObject[] popupObjects;
	
	private List<IControlClickable> _clickableControlls;
	private List<IPopupable> _popupables;
	
	void Awake() {
		_clickableControlls = new List<IControlClickable>();
		_popupables = new List<IPopupable>();
		
		foreach (var popupObject in popupObjects) {
			foreach (var control in popupObject.GetComponentsInChildren<MonoBehaviour>()) {
				if (control is IControlClickable) {
					_clickableControlls.Add(control as IControlClickable);
				}
			}
			
			// This uses GetComponents rather than GetComponentsInChildren, so only IPopupable
			// scripts placed directly on each popup object are subscribed.
			foreach (var popupable in popupObject.GetComponents<MonoBehaviour>()) {
				if (popupable is IPopupable) {
					_popupables.Add(popupable as IPopupable);
				}
			}
		}
		
	}
	
	void OnEnable() {
		foreach (var popupable in _popupables) {
			popupable.onShowPopup += OnPopup;
			popupable.onHidePopup += OffPopup;
		}
	}
	
	void OnDisable() {
		foreach (var popupable in _popupables) {
			popupable.onShowPopup -= OnPopup;
			popupable.onHidePopup -= OffPopup;
		}
	}
	
	
	private void OnPopup() {
		if (MainMenu_Manager.clickableControls == null)
			return;
		
		foreach(IControlClickable control in MainMenu_Manager.clickableControls) {
			if (_clickableControlls.Contains(control) == false) {
				control.SetEnabled(false);
			}
		}
	}
	
	private void OffPopup() {
		if (MainMenu_Manager.clickableControls == null)
			return;
		
		foreach(var control in MainMenu_Manager.clickableControls) {
			// Re-enables every registered control, the popup's own controls included.
			control.SetEnabled(true);
		}
	}
}
