using UnityEngine;

/// <summary>
/// An item of the store: its state decides which of its buttons work, and its equip button hands
/// it to the equipment manager.
/// </summary>
public class MainMenu_ShopItem : MonoBehaviour {
	
	public enum ItemType {
		Weapon,
		Armor,
		Revive,
	}
	
	public enum ItemState {
		Buy,
		Equip,
		Equiped,
	}
	
	[System.Serializable]
	public class ItemUpgradeLevel {
		public Texture equipedTexture; // Icon of the weapon slot at this level
		public GUITexture selectionTexture; // Lit once the item reaches this level
	}
	
	public ItemType Type;
	public ItemState State;
	public int UpgradeLevel { get; set; }
	public GameObject ItemPrefab;
	public ItemUpgradeLevel[] UpgradeLevels;
	
	public MainMenu_Button EquipButton;
	public UISprite EquipedMark;
	
	private void Awake () {
		EquipButton.onClick += Equip;
	}
	
	private void OnDestroy () {
		EquipButton.onClick -= Equip;
	}
	
	private void Start () {
		SetButtons();
	}
	
	private void OnClick () {
		OnSelect();
	}
	
	/// <summary>
	/// The equip button shows only in Equip, and the equipped mark only in Equiped.
	/// </summary>
	public void SetButtons () {
		EquipButton.gameObject.SetActive(State == ItemState.Equip);
		EquipedMark.enabled = State == ItemState.Equiped;
	}
	
	public void OnSelect () {
		MainMenu_EquipmentManager.Instance.upgradePopup.ActiveItem = this;
	}
	
	private void Equip () {
		MainMenu_EquipmentManager.Instance.EquipItem(this, Type);
	}
}
