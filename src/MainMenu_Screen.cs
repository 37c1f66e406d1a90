using UnityEngine;

/// <summary>
/// One screen of the main menu, shown by MainMenu_Manager while its state is the active one.
/// </summary>
public class MainMenu_Screen : MonoBehaviour {
	public MainMenu_Manager.MenuState state;
	
	public void EnableScreen () {
		gameObject.SetActive(true);
	}
	
	public void DisableScreen () {
		gameObject.SetActive(false);
	}
}
