/*
 * ShowReviveMenu only sets the assigned menu GameObject active.
 */
using UnityEngine;

public class HUD_RevivePlayer : MonoBehaviour {
	public GameObject menu;
	
	public void ShowReviveMenu () {
		menu.SetActive(true);
	}
}
