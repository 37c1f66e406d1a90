/*
 * Switches the menu manager to TargetState on click. If no button is assigned, it uses the
 * MainMenu_Button on the same object.
 */
using UnityEngine;

public class MainMenu_ChangeStateButton : MonoBehaviour {
	public MainMenu_Button button;
	public MainMenu_Manager.MenuState TargetState;
	
	void Awake() {
		if (!button) {
			button = GetComponent<MainMenu_Button>();
		}
		
		button.onClick += SetState;
	}
	
	private void SetState() {
		MainMenu_Manager.Instance.ChangeState(TargetState);
	}
}
