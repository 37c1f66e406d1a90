/*
 * Hooks RestoreIAP to the button's onClick while this object is enabled and removes it on disable,
 * so it is attached at most once.
 */
using UnityEngine;

public class MainMenu_RestoreIAP : MonoBehaviour {
	public MainMenu_Button button;

	private void Awake () {
	
	}
	
	private void Start () {
	
	}
	
	private void OnEnable () {
		button.onClick += RestoreIAP;
	}
	
	private void OnDisable () {
		button.onClick -= RestoreIAP;
	}
	
	private void Update () {
	
	}
	
	private void RestoreIAP () {
	}
	
	private void RestoreSuccessful () {
		Debug.Log("Restore completed");
	}
	
	private void RestoreFailed (string error) {
		Debug.Log("restore failed with message: " + error);
	}
}
