/*
 * Shows and hides an about panel by switching all its GUI textures and texts on or off together,
 * in response to two button click events. The panel starts hidden.
 */
using UnityEngine;

public class MainMenu_AboutUs : MonoBehaviour {
	public static MainMenu_AboutUs Instance;
	
	public MainMenu_Button button;
	public MainMenu_Button closeButton;
	public GUITexture[] Textures;
	public GUIText[] Texts;
	
	void Awake() {
		// Whichever instance runs Awake last becomes the static Instance.
		Instance = this;
		
		button.onClick += ShowPopup;
		closeButton.onClick += HidePopup;
	}
	
	void OnDestroy() {
		button.onClick -= ShowPopup;
		closeButton.onClick -= HidePopup;
	}
	
	void Start() {
		HidePopup();
	}
	
	private void ShowPopup() {
		foreach(var i in Textures) {
			i.enabled = true;
		}
		
		foreach(var i in Texts) {
			i.enabled = true;
		}
	}
	
	private void HidePopup() {
		foreach(var i in Textures) {
			i.enabled = false;
		}
		
		foreach(var i in Texts) {
			i.enabled = false;
		}
	}
}
