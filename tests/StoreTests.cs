/*
 * Drives the main-menu store through the World helper, on one thread because World turns off test
 * parallelism. Each test begins a fresh run with its own prefs file and taps objects by name. Each
 * tap advances one frame, and waits let timed work finish. Tests then check labels, item states
 * and PlayerPrefs keys. Tests that call World.Restart check that the values survive into a new run
 * that reads the same prefs file.
 */
using UnityEngine;
using Xunit;
using State = MainMenu_ShopItem.ItemState;

public class StoreTests {
	/// <summary>
	/// Fresh run, then the store, then the add-money popup. Both coin-pack tests start from here.
	/// </summary>
	private static void OpenCoinPacks() {
		World.Start(0);
		World.Tap("StoreButton");
		World.Tap("AddMoneyButton");
	}

	[Fact]
	public void AnUnpaidCoinPackBringsThePopupBackWithTheScoreUnchanged() {
		OpenCoinPacks();
		UICamera.Tap(World.Find("CoinPack1"));
		Assert.True(World.Find<UILabel>("PurchaseText").enabled);
		Assert.Equal("Purchase In Progress...", World.Find<UILabel>("PurchaseText").text);
		// This tap comes while the first purchase is still pending, so it must leave the store ID
		// set by the first tap.
		UICamera.Tap(World.Find("CoinPack2"));
		Assert.Equal("gg2_coin_pack_01", MainMenu_AddMoneyPopup.Instance.CurrentStoreID);

		// No product was marked paid, so after 0.1 s the popup clears and the pack buttons work
		// again. The score stays at the starting 5,000, both on the label and in total_score.
		World.Run(0.1f);
		Assert.False(World.Find<UILabel>("PurchaseText").enabled);
		Assert.True(World.Find<MainMenu_AddCashMuney>("CoinPack2").enabled);
		Assert.Equal("5,000", World.Find<UILabel>("ScoreLabel").text);
		Assert.Equal(5000, PlayerPrefs.GetInt("total_score"));
	}

	[Fact]
	public void APaidCoinPackAddsItsAmountAndAnotherProductChangesNothing() {
		OpenCoinPacks();
		// Marking coin_pack_02 paid lets this purchase go through: 5,000 + 50,000 = 55,000.
		GoogleIAB.MarkPaidForTest("coin_pack_02");
		UICamera.Tap(World.Find("CoinPack2"));
		Assert.Equal("Buying 50,000 coins...", World.Find<UILabel>("PurchaseText").text);
		World.Run(0.1f);
		Assert.Equal("55,000", World.Find<UILabel>("ScoreLabel").text);
		Assert.False(World.Find<UILabel>("PurchaseText").enabled);

		// This purchase and consume go straight to GoogleIAB, not through the popup, so the total
		// must stay 55,000.
		GoogleIAB.MarkPaidForTest("gg2_coin_pack_01");
		GoogleIAB.purchaseProduct("gg2_coin_pack_01");
		GoogleIAB.consumeProduct("gg2_coin_pack_01");
		World.Run(0.1f);
		Assert.Equal(55000, MainMenu_Manager.Instance.TotalScore);

		// The label is read after a restart, so 55,000 must have been saved.
		World.Restart(0);
		Assert.Equal("55,000", World.Find<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void EquipmentFillsTheActiveSlotUpgradesAndIsRestoredOnTheNextRun() {
		World.Start(0);
		World.Tap("StoreButton");
		World.Tap("PistolEquip");
		MainMenu_ShopItem pistol = World.Find<MainMenu_ShopItem>("Pistol");
		Assert.Equal(State.Equiped, pistol.State);
		Assert.Null(World.Find("PistolEquip"));
		Assert.True(World.Find<UISprite>("PistolEquiped").enabled);
		Assert.Equal("Pistol_icon_0", World.Find<GUITexture>("Slot0Icon").texture.name);

		// Slot 0 is the active slot, so the shotgun replaces the pistol there. The saved slot is
		// keyed by slot number, not by weapon name.
		World.Tap("ShotgunEquip");
		Assert.Equal(State.Equip, pistol.State);
		Assert.False(PlayerPrefs.HasKey("Pistol_weapon_slot"));
		Assert.Equal("Weapon_Shotgun", PlayerPrefs.GetString("weapon_slot_0_weapon"));

		World.Tap("ReflectArmorEquip");
		World.Tap("SpeedArmorEquip");
		Assert.Equal(State.Equip, World.Find<MainMenu_ShopItem>("ReflectArmor").State);
		Assert.Equal("Armor_Speed", PlayerPrefs.GetString("armor_slot_armor"));

		World.Tap("Shotgun");
		World.Tap("UpgradeButton");
		// Three taps end at level 2. The slot icon keeps level 0 until the upgrade window closes.
		for (int i = 0; i < 3; i++) World.Tap("UpgradeLevelButton");
		Assert.Equal(2, World.Find<MainMenu_ShopItem>("Shotgun").UpgradeLevel);
		Assert.True(World.Find<GUITexture>("ShotgunLevel2").enabled);
		Assert.Equal("Shotgun_icon_0", World.Find<GUITexture>("Slot0Icon").texture.name);
		World.Tap("UpgradeClose");
		Assert.Equal("Shotgun_icon_2", World.Find<GUITexture>("Slot0Icon").texture.name);

		World.Restart(0);
		World.Tap("StoreButton");
		Assert.Equal(State.Equiped, World.Find<MainMenu_ShopItem>("Shotgun").State);
		Assert.Equal(State.Equip, World.Find<MainMenu_ShopItem>("Pistol").State);
		Assert.Equal(State.Equiped, World.Find<MainMenu_ShopItem>("SpeedArmor").State);
		Assert.Equal(State.Equip, World.Find<MainMenu_ShopItem>("ReflectArmor").State);
		Assert.Equal("Shotgun_icon_2", World.Find<GUITexture>("Slot0Icon").texture.name);
		Assert.True(World.Find<GUITexture>("ShotgunLevel2").enabled);
		Assert.True(World.Find<MainMenu_WeaponSlot>("Slot0").Unlocked);
	}

	[Fact]
	public void TheLaterItemSavedForASlotWinsLockedSlotsStayUnselectedAndAStatsClearSavesBuy() {
		World.Start(0);
		// These keys are written before the restart so that the next run loads them. The Rifle's
		// saved upgrade level 1 gives Rifle_icon_1.
		PlayerPrefs.SetInt("Pistol_equiped", 1);
		PlayerPrefs.SetInt("Rifle_equiped", 1);
		PlayerPrefs.SetInt("Rifle_weapon_slot", 0);
		PlayerPrefs.SetInt("Weapon_Rifle_upgrade_level", 1);
		World.Restart(0);
		World.Tap("StoreButton");
		Assert.Equal(State.Equiped, World.Find<MainMenu_ShopItem>("Rifle").State);
		Assert.Equal(State.Equip, World.Find<MainMenu_ShopItem>("Pistol").State);
		Assert.Equal("Rifle_icon_1", World.Find<GUITexture>("Slot0Icon").texture.name);

		// Slot1 is locked, so tapping it leaves Slot0 active and Slot1 unselected.
		World.Tap("Slot1");
		Assert.Same(World.Find<MainMenu_WeaponSlot>("Slot0"), MainMenu_WeaponSlot.ActiveSlot);
		Assert.False(World.Find<GUITexture>("Slot1Selected").enabled);

		// While this static flag is set, the next equip clears the equip and upgrade keys but
		// keeps Rifle_buy.
		DeleteStatsYOLO.WillClearStats = true;
		World.Tap("PistolEquip");
		Assert.Equal(1, PlayerPrefs.GetInt("Rifle_buy"));
		Assert.Equal(0, PlayerPrefs.GetInt("Rifle_equiped"));
		Assert.Equal(0, PlayerPrefs.GetInt("Weapon_Rifle_upgrade_level"));
		DeleteStatsYOLO.WillClearStats = false;
	}

	[Fact]
	public void AnUnlockedSlotAndCompletedGoalsAreSavedWhenTheAppGoesToTheBackground() {
		World.Start(0);
		World.Tap("StoreButton");
		// The slot unlock and the G key run without a restart. Only the pause can write them to
		// the prefs file before the reload.
		World.Find<MainMenu_WeaponSlot>("Slot1").OnUnlock();
		World.Key(KeyCode.G);
		EngineHost.Pause(true);
		// The app is killed in the background: what was not saved is gone.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.Equal(1, PlayerPrefs.GetInt("weapon_slot_1_unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("DailyGoalsCompleted0"));
	}
}
