/*
 * Keeps track of which shop items sit in the weapon slots and the armor slot, and mirrors that,
 * each item's state and the slot unlock flags into PlayerPrefs. Awake sizes the equipped-weapon
 * array to the slots and restores the unlock flags. Start then loads every item from
 * MainMenu_WeaponStats, so any item flagged as equipped claims its slot, and selects slot 0.
 * EquipItem swaps an item into the armor slot or the active weapon slot, sets the previous holder
 * back to Equip, and saves both through SaveItemStatus.
 */
using UnityEngine;

public class MainMenu_EquipmentManager : MonoBehaviour {

	public static MainMenu_EquipmentManager Instance;

	public MainMenu_UpgradePopup upgradePopup;
	
	public MainMenu_WeaponSlot[] WeaponSlots; // 0 = main = left mouse button, 1 = secondary = right mouse button, etc..
	/// <summary>
	/// Parallel to WeaponSlots and of the same length; index i holds the item shown in
	/// WeaponSlots[i], or null when that slot is empty.
	/// </summary>
	private MainMenu_ShopItem[] equipedWeapons; // Weapons equipped in the weapon slots
	private MainMenu_ShopItem equipedArmor; // Armor equipped
	
	public MainMenu_ShopItem[] EquipedWeapons
	{
		get { return equipedWeapons; }
	}
	
	public MainMenu_ShopItem EquipedArmor
	{
		get { return equipedArmor; }
	}

	private void Awake() {
		if (Instance != null) Debug.LogError("More than one MainMenu_EquipmentManager instances. Only one allowed! (Singleton)");
		Instance = this;
		
		// Allocated here, before Start calls InitItems, because LoadItemStatus writes loaded
		// weapons into this array by slot index.
		equipedWeapons = new MainMenu_ShopItem[WeaponSlots.Length];
		LoadWeaponSlotStatus();
	}
	
	private void Start () {
		// Cleared before loading, so the armor whose equipped flag is 1 becomes the armor slot's
		// item.
		equipedArmor = null;
		
		InitItems();
		
		// Slot 0 is unlocked on every start, whatever its saved flag says.
		WeaponSlots[0].OnUnlock();
		
		MainMenu_WeaponSlot.ActiveSlot = WeaponSlots[0];
		MainMenu_WeaponSlot.ActiveSlot.OnSelect();
		if (equipedWeapons[0] != null) equipedWeapons[0].OnSelect();
		
		// Upgrading in the popup changes an item's UpgradeLevel and so the texture its slot should
		// show; redrawing when the popup hides keeps the icons in step.
		upgradePopup.onHidePopup += SetWeaponSlotIcons;
	}
	
	private void OnDestroy() {
		upgradePopup.onHidePopup -= SetWeaponSlotIcons;
		
		// Slot unlock flags are written when this object is destroyed, and when the app goes to the
		// background, where it may be killed without getting this far.
		SaveWeaponSlotStatus();
	}
	
	private void OnApplicationPause(bool paused) {
		if (paused) SaveWeaponSlotStatus();
	}
	
	public void InitItems () {
		foreach(MainMenu_ShopItem item in MainMenu_WeaponStats.Instance.Items) {
			LoadItemStatus(item);
		}
	}
	
	/// <summary>
	/// The type argument, not item.Type, chooses the slot kind; any other type only marks the item
	/// Equiped and saves it.
	/// </summary>
	public void EquipItem (MainMenu_ShopItem item, MainMenu_ShopItem.ItemType type) {
		if (item.Type != MainMenu_ShopItem.ItemType.Revive) {
			// Reread so that the slot icon below uses the saved upgrade level; Revive items keep
			// their current value.
			item.UpgradeLevel = PlayerPrefs.GetInt(item.ItemPrefab.name + "_upgrade_level");
		}
		
		if (type == MainMenu_ShopItem.ItemType.Armor) {
			// The old armor goes back to Equip and is saved, so only one armor carries the
			// equipped flag.
			if (equipedArmor != null) {
				equipedArmor.State = MainMenu_ShopItem.ItemState.Equip;
				equipedArmor.SetButtons();
				SaveItemStatus(equipedArmor);
			}
			equipedArmor = item;
		} else if (type == MainMenu_ShopItem.ItemType.Weapon) {
			for (int i = 0; i < WeaponSlots.Length; i++) {
				if (WeaponSlots[i] == MainMenu_WeaponSlot.ActiveSlot) {
					if (equipedWeapons[i] != null) {
						equipedWeapons[i].State = MainMenu_ShopItem.ItemState.Equip;
						equipedWeapons[i].SetButtons();
						// The displaced weapon's slot index is dropped so that a later load does
						// not put it back into this slot.
						if (PlayerPrefs.HasKey(equipedWeapons[i].name + "_weapon_slot")) {
							PlayerPrefs.DeleteKey(equipedWeapons[i].name + "_weapon_slot");
							PlayerPrefs.Save();
						}
						SaveItemStatus(equipedWeapons[i]);
					}
					
					equipedWeapons[i] = item;
					// The icon indexes UpgradeLevels by the level itself, e.g. level 2 shows
					// UpgradeLevels[2].equipedTexture.
					WeaponSlots[i].SetIcon(equipedWeapons[i].UpgradeLevels[equipedWeapons[i].UpgradeLevel].equipedTexture);
				}
			}
		}
		
		item.State = MainMenu_ShopItem.ItemState.Equiped;
		item.SetButtons();
		// While WillClearStats is set, the new equip stays in memory and is not written.
		if (!DeleteStatsYOLO.WillClearStats)SaveItemStatus(item);
	}
	
	public void SetWeaponSlotIcons() {
		for (int i = 0; i < WeaponSlots.Length; i++) {
			if (equipedWeapons[i] != null) WeaponSlots[i].SetIcon(equipedWeapons[i].UpgradeLevels[equipedWeapons[i].UpgradeLevel].equipedTexture);
			else WeaponSlots[i].SetIcon(null);
		}
	}
	
	public void DeselectWeaponSlots () {
		foreach (MainMenu_WeaponSlot ws in WeaponSlots) {
			ws.SelectedTexture.enabled = false;
		}
	}
	
	// SAVEGAME
	public void SaveItemStatus (MainMenu_ShopItem item) {
		if (item.State == MainMenu_ShopItem.ItemState.Buy) {
			PlayerPrefs.SetInt(item.name + "_buy", 1);
		} else {
			PlayerPrefs.SetInt(item.name + "_buy", 0);
		}
		
		if (item.State == MainMenu_ShopItem.ItemState.Equip) {
			PlayerPrefs.SetInt(item.name + "_equip", 1);
		} else {
			PlayerPrefs.SetInt(item.name + "_equip", 0);
		}
		
		if (item.State == MainMenu_ShopItem.ItemState.Equiped) {
			PlayerPrefs.SetInt(item.name + "_equiped", 1);
			if (item.Type == MainMenu_ShopItem.ItemType.Armor) {
				PlayerPrefs.SetString("armor_slot_armor", item.ItemPrefab.name);
			}
			if (item.Type == MainMenu_ShopItem.ItemType.Revive) {
				PlayerPrefs.SetInt("revive_equiped", 1);
			}
			if (item.Type == MainMenu_ShopItem.ItemType.Weapon) {
				// A weapon stores the index of the slot holding it under its own name, and its
				// prefab name under that slot's key.
				for (int i = 0; i < equipedWeapons.Length; i++) {
					if (equipedWeapons[i] == item) {
						PlayerPrefs.SetInt(item.name + "_weapon_slot", i);
						PlayerPrefs.SetString("weapon_slot_" + i.ToString() + "_weapon", item.ItemPrefab.name);
					}
				}
			}
		} else {
			PlayerPrefs.SetInt(item.name + "_equiped", 0);
			if (PlayerPrefs.HasKey(item.name + "_weapon_slot")) {
				PlayerPrefs.DeleteKey(item.name + "_weapon_slot");
			}
		}
		
		if (item.Type != MainMenu_ShopItem.ItemType.Revive) {
			// Keyed by prefab name rather than item name, so items that share a prefab share one
			// saved level.
			PlayerPrefs.SetInt(item.ItemPrefab.name + "_upgrade_level", item.UpgradeLevel);
		}

		// A pending clear overwrites what was just written: the item reverts to buyable,
		// unequipped and level 0.
		if (DeleteStatsYOLO.WillClearStats)
		{
			PlayerPrefs.SetInt(item.name + "_buy", 1);
			PlayerPrefs.SetInt(item.name + "_equip", 0);
			PlayerPrefs.SetInt(item.name + "_equiped", 0);
			
			if (item.Type != MainMenu_ShopItem.ItemType.Revive)
			{
				PlayerPrefs.SetInt(item.ItemPrefab.name + "_upgrade_level", 0);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Flags are read in the order buy, equip, equiped, so the last one that is 1 wins; with none
	/// set, the item keeps its current state. Missing keys read as 0.
	/// </summary>
	public void LoadItemStatus (MainMenu_ShopItem item) {
		if (item.Type != MainMenu_ShopItem.ItemType.Revive) {
			item.UpgradeLevel = PlayerPrefs.GetInt(item.ItemPrefab.name + "_upgrade_level");
		}
		
		if (item.UpgradeLevel > 0) {
			// Levels count from 1 here: level 3 turns on the selection texture of
			// UpgradeLevels[2].
			item.UpgradeLevels[item.UpgradeLevel - 1].selectionTexture.enabled = true;
		}
		
		if (PlayerPrefs.GetInt(item.name + "_buy") == 1) {
			item.State = MainMenu_ShopItem.ItemState.Buy;
		}
		
		if (PlayerPrefs.GetInt(item.name + "_equip") == 1) {
			item.State = MainMenu_ShopItem.ItemState.Equip;
		}
		
		if (PlayerPrefs.GetInt(item.name + "_equiped") == 1) {
			item.State = MainMenu_ShopItem.ItemState.Equiped;
			
			if (item.Type == MainMenu_ShopItem.ItemType.Armor) {
				equipedArmor = item;
			}
			if (item.Type == MainMenu_ShopItem.ItemType.Revive) {
				item.State = MainMenu_ShopItem.ItemState.Equiped;
			}
			if (item.Type == MainMenu_ShopItem.ItemType.Weapon) {
				for (int i = 0; i < WeaponSlots.Length; i++) {
					// A missing _weapon_slot key reads as 0, so an equipped weapon with no saved
					// index lands in slot 0. Any item already placed there is set back to Equip in
					// memory only.
					if (PlayerPrefs.GetInt(item.name + "_weapon_slot") == i) {
						if (equipedWeapons[i] != null) {
							equipedWeapons[i].State = MainMenu_ShopItem.ItemState.Equip;
							equipedWeapons[i].SetButtons();
						}
					
						equipedWeapons[i] = item;
						WeaponSlots[i].SetIcon(equipedWeapons[i].UpgradeLevels[equipedWeapons[i].UpgradeLevel].equipedTexture);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Makes slot 0's weapon the upgrade popup's active item and selects it; if slot 0 is empty,
	/// nothing changes.
	/// </summary>
	public void EquipFirstWeaponSlot () {
		if (equipedWeapons[0] != null) {
			upgradePopup.ActiveItem = equipedWeapons[0];
			upgradePopup.ActiveItem.OnSelect();
		}
	}
	
	/// <summary>
	/// Writes 1 or 0 for each slot under weapon_slot_i_unlocked; a pending clear forces every slot
	/// to 0.
	/// </summary>
	public void SaveWeaponSlotStatus () {
		for (int i = 0; i < WeaponSlots.Length; i++) {
			if (WeaponSlots[i].Unlocked) {
				PlayerPrefs.SetInt("weapon_slot_" + i.ToString() + "_unlocked", 1);
			} else {
				PlayerPrefs.SetInt("weapon_slot_" + i.ToString() + "_unlocked", 0);
			}

			if (DeleteStatsYOLO.WillClearStats)
			{
				PlayerPrefs.SetInt("weapon_slot_" + i.ToString() + "_unlocked", 0);
			}
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// A slot unlocks only when its flag is 1; a missing key reads as 0 and leaves it locked.
	/// </summary>
	private void LoadWeaponSlotStatus () {
		for (int i = 0; i < WeaponSlots.Length; i++) {
			if (PlayerPrefs.GetInt("weapon_slot_" + i.ToString() + "_unlocked") == 1) {
				WeaponSlots[i].OnUnlock();
			} else {
				WeaponSlots[i].Unlocked = false;
			}
		}
	}

}
