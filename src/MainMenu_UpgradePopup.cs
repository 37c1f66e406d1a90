/*
 * Awake subscribes the three buttons and OnDestroy unsubscribes them. The button opens the popup,
 * CloseButton closes it, and UpgradeButton upgrades ActiveItem, which MainMenu_ShopItem.OnSelect
 * sets. Start closes it, so onHidePopup fires once at startup.
 */
using UnityEngine;

/// <summary>
/// Popup that raises the upgrade level of the active shop item, one level a tap while a higher
/// level exists.
/// </summary>
public class MainMenu_UpgradePopup : MonoBehaviour, IPopupable {
	public MainMenu_Button button;
	public MainMenu_Button CloseButton;
	public MainMenu_Button UpgradeButton;
	public GameObject anchor;
	
	public event EventHandler onShowPopup;
	public event EventHandler onHidePopup;
	
	public MainMenu_ShopItem ActiveItem { get; set; }
	
	private void Awake () {
		button.onClick += EnableScreen;
		CloseButton.onClick += DisableScreen;
		UpgradeButton.onClick += Upgrade;
	}
	
	private void OnDestroy () {
		button.onClick -= EnableScreen;
		CloseButton.onClick -= DisableScreen;
		UpgradeButton.onClick -= Upgrade;
	}
	
	private void Start () {
		DisableScreen();
	}
	
	public void EnableScreen () {
		anchor.SetActive(true);
		if (onShowPopup != null) onShowPopup();
	}
	
	private void DisableScreen () {
		if (onHidePopup != null) onHidePopup();
		anchor.SetActive(false);
	}
	
	private void Upgrade () {
		// With three levels, UpgradeLevel 1 rises to 2 because 1 + 1 < 3, and at 2 the tap is
		// ignored, so Length - 1 is the highest level; a null item also stops here.
		if (ActiveItem == null || ActiveItem.UpgradeLevel + 1 >= ActiveItem.UpgradeLevels.Length) return;
		
		ActiveItem.UpgradeLevel += 1;
		ActiveItem.UpgradeLevels[ActiveItem.UpgradeLevel - 1].selectionTexture.enabled = true;
		MainMenu_EquipmentManager.Instance.SaveItemStatus(ActiveItem);
	}
}
