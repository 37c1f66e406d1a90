/*
 * Opens the configured url whenever the assigned button raises onClick, and unsubscribes on
 * destroy.
 */
using UnityEngine;

public class MainMenu_GoToURLButton : MonoBehaviour {
	public MainMenu_Button button;
	public string url;

	private void Awake () {
		button.onClick += GoToURL;
	}
	
	private void OnDestroy () {
		button.onClick -= GoToURL;
	}
	
	private void GoToURL () {
		Application.OpenURL(url);
	}
}
