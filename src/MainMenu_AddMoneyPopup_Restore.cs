/*
 * Holds a button reference and does nothing else.
 */
using UnityEngine;

public class MainMenu_AddMoneyPopup_Restore : MonoBehaviour {
	public MainMenu_Button button;
}
