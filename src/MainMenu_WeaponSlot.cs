using UnityEngine;

/// <summary>
/// A weapon slot of the store. A tap on an unlocked slot makes it the active one, the slot that the
/// next equipped weapon goes into.
/// </summary>
public class MainMenu_WeaponSlot : MonoBehaviour {
	public static MainMenu_WeaponSlot ActiveSlot;
	
	public bool Unlocked;
	public GUITexture SelectedTexture;
	public GUITexture Icon;
	
	private void OnClick () {
		if (!Unlocked) return;
		
		ActiveSlot = this;
		OnSelect();
	}
	
	public void OnUnlock () {
		Unlocked = true;
	}
	
	public void OnSelect () {
		MainMenu_EquipmentManager.Instance.DeselectWeaponSlots();
		SelectedTexture.enabled = true;
	}
	
	// A slot without a weapon hides its icon.
	public void SetIcon (Texture texture) {
		Icon.texture = texture;
		Icon.enabled = texture != null;
	}
}
