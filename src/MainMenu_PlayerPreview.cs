/*
 * Turns the preview camera on only while the menu is in the Main state, rechecked on each
 * onChangeState; it subscribes in Start, after the manager's Awake has set Instance.
 */
using UnityEngine;

public class MainMenu_PlayerPreview : MonoBehaviour {
	public Camera previewCamera;


	private void Awake () {
	
	}
	
	private void Start () {
		MainMenu_Manager.Instance.onChangeState += SwitchCamera;
	}
	
	private void OnDestroy () {
		if (MainMenu_Manager.Instance != null) {
			MainMenu_Manager.Instance.onChangeState -= SwitchCamera;
		}
	}
	
	private void Update () {
	
	}
	
	private void SwitchCamera () {
		if (MainMenu_Manager.Instance.ActiveState == MainMenu_Manager.MenuState.Main) {
			previewCamera.enabled = true;
		} else {
			previewCamera.enabled = false;
		}
	}
}
