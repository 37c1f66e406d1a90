/*
 * Wraps the UIButton on the same object and registers itself in the menu manager's shared control
 * list at Start. It raises onClick when a press is released, not when it goes down.
 */
using UnityEngine;
using System;

public class MainMenu_Button : MonoBehaviour, IControlClickable {
	public event EventHandler onClick;
	
	private UIButton _button;
	public UIButton button {
		get { return _button; }
	}
	
	void Awake() {
		_button = GetComponent<UIButton>();
	}
	
	void Start() {
		MainMenu_Manager.clickableControls.Add(this);
	}
	
	public void OnPress(bool isDown) {
		if (!isDown) {
			OnButtonRelease();
		}
	}
	
	public void SetEnabled(bool value) {
		_button.isEnabled = value;
	}
	
	public bool GetEnabled() {
		return _button.isEnabled;
	}
	
	private void OnButtonRelease() {
		if (onClick != null) {
			onClick();
		}
	}
}
