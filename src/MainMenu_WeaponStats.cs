using UnityEngine;

/// <summary>
/// Holds every item of the store.
/// </summary>
public class MainMenu_WeaponStats : MonoBehaviour {
	public static MainMenu_WeaponStats Instance;
	
	public MainMenu_ShopItem[] Items;
	
	private void Awake () {
		Instance = this;
	}
}
