/*
 * Quits the application on any frame where the Escape key is held.
 */
using UnityEngine;

public class MainMenu_Quit : MonoBehaviour {

	private void Awake () {
	
	}
	
	private void Start () {
	
	}
	
	private void Update () {
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
