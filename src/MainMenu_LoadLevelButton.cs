/*
 * On click, loads the scene at build index LevelToLoad, using this object's MainMenu_Button if
 * none is assigned.
 */
using UnityEngine;

public class MainMenu_LoadLevelButton : MonoBehaviour {
	public MainMenu_Button button;
	public int LevelToLoad;

	private void Awake () {
		if(!button) button = GetComponent<MainMenu_Button>();
		
		button.onClick += LevelLoad;
	}
	
	private void LevelLoad () {
		Application.LoadLevel(LevelToLoad);
	}
}
