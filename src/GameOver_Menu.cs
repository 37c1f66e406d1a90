/*
 * Awake stores it as static Instance; ShowMenu activates the menu object.
 */
using UnityEngine;

public class GameOver_Menu : MonoBehaviour {
	public static GameOver_Menu Instance;
	
	public GameObject menu;
	
	private void Awake () {
		Instance = this;
	}
	
	public void ShowMenu () {
		menu.SetActive(true);
	}
}
