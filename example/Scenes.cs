// The host's part: the game's two scenes as the engine loads them from their scene files, with
// their objects, components and inspector values. Art is a blank placeholder with a name.
using System.Collections.Generic;
using UnityEngine;
using MenuState = MainMenu_Manager.MenuState;

public static class Scenes {
	/// <summary>
	/// Both layers are used as bit masks: 1 &lt;&lt; WallLayer is 256 for the camera's hit layer
	/// and the guards' vision obstacles, and guards sit on EnemyLayer.
	/// </summary>
	public const int WallLayer = 8;
	public const int EnemyLayer = 9;

	public static void Register() {
		// The array index is the scene number: Menu is 0 and Level is 1. This matches Main's
		// choice of scene and the LevelToLoad values 0 and 1 given to the load buttons.
		EngineHost.Scenes = new System.Action[] { Menu, Level };
	}

	/// <summary>The first active object of that name.</summary>
	public static GameObject Find(string name) {
		// The search runs in the host's object order and the first active match wins, so a later
		// active object with the same name is never found.
		foreach (GameObject go in EngineHost.Objects)
			if (go.name == name && go.activeInHierarchy) return go;
		return null;
	}

	public static T Find<T>(string name) where T : Component {
		GameObject go = Find(name);
		// Null either when no active object has that name or when it has no component of type T.
		return go == null ? null : go.GetComponent<T>();
	}

	private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		// The position is set before the parent is assigned, so the x, y and z given to this
		// method are world coordinates. For example, Head is placed at (0, 1.7, 0) even though its
		// parent Spine is at (0, 1, 0).
		go.transform.position = new Vector3(x, y, z);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	private static GameObject Prefab(string name) {
		GameObject go = Obj(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each button object carries a UIButton, a UISprite and a MainMenu_Button. Callers use the
	/// returned script's gameObject to add further scripts to the same object.
	/// </summary>
	private static MainMenu_Button Button(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>();
		go.AddComponent<UISprite>();
		return go.AddComponent<MainMenu_Button>();
	}

	private static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static GUIText Text(string name, GameObject parent, string text = "") {
		GUIText guiText = Obj(name, parent).AddComponent<GUIText>();
		guiText.text = text;
		return guiText;
	}

	private static GUITexture Texture(string name, GameObject parent, bool enabled = true) {
		GUITexture texture = Obj(name, parent).AddComponent<GUITexture>();
		// Each texture gets a placeholder named after its object and a 64 by 64 inset at the
		// origin. Passing false creates it hidden, so Show lists nothing for it until it is
		// enabled.
		texture.texture = new Texture(name);
		texture.pixelInset = new Rect(0, 0, 64, 64);
		texture.enabled = enabled;
		return texture;
	}

	/// <summary>
	/// The same plus, minus and value-label group is built for the menu's settings popup and for
	/// the level's PauseSettings.
	/// </summary>
	private static SettingsMenu_Sensitivity Sensitivity(GameObject parent) {
		GameObject go = Obj("Sensitivity", parent);
		SettingsMenu_Sensitivity sensitivity = go.AddComponent<SettingsMenu_Sensitivity>();
		sensitivity.PlusButton = Button("SensPlus", go).gameObject;
		sensitivity.MinusButton = Button("SensMinus", go).gameObject;
		sensitivity.ValueText = Label("SensValue", go);
		return sensitivity;
	}

	private static AudioSource Audio(GameObject go, string clip, float length) {
		AudioSource source = go.AddComponent<AudioSource>();
		// The clip length is given in seconds. The source is returned so that callers can adjust
		// it, as with the menu music volume.
		source.clip = new AudioClip(clip, length);
		return source;
	}

	private static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		// Clip names are numbered from 1, so Clips("taunt_kill", 3) gives taunt_kill1, taunt_kill2
		// and taunt_kill3, each 1.5 s long.
		for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + (i + 1), 1.5f);
		return clips;
	}

	/// <summary>Scene 0: the main menu.</summary>
	public static void Menu() {
		// The menu's player has a PlayerManager but no CharacterController, so Show never prints a
		// position for it.
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<PlayerManager>();

		GameObject mainCamera = Obj("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioListener>();

		GameObject managerObject = Obj("MenuManager");
		MainMenu_Manager manager = managerObject.AddComponent<MainMenu_Manager>();
		managerObject.AddComponent<MainMenu_Quit>();
		// The 0.2 s button_click source shares the MenuManager object with the button-audio and
		// sound-source scripts.
		Audio(managerObject, "button_click", 0.2f);
		managerObject.AddComponent<MainMenu_ButtonAudio>();
		managerObject.AddComponent<Audio_SoundSource>();

		GameObject goals = Obj("DailyGoals");
		goals.AddComponent<DailyGoalManager>();
		goals.AddComponent<DeleteStatsYOLO>();

		GameObject equipment = Obj("Equipment");
		MainMenu_EquipmentManager equipmentManager = equipment.AddComponent<MainMenu_EquipmentManager>();
		MainMenu_WeaponStats weaponStats = equipment.AddComponent<MainMenu_WeaponStats>();

		// Screens
		GameObject main = Obj("MainScreen"), store = Obj("StoreScreen"), play = Obj("PlayScreen");
		manager.screens = new MainMenu_Screen[3];
		MenuState[] states = { MenuState.Main, MenuState.Store, MenuState.Play };
		GameObject[] screenObjects = { main, store, play };
		// The states and screenObjects arrays are parallel, so screen i gets states[i]: Main,
		// Store, then Play.
		for (int i = 0; i < 3; i++) {
			manager.screens[i] = screenObjects[i].AddComponent<MainMenu_Screen>();
			manager.screens[i].state = states[i];
		}
		Button("StoreButton", main).gameObject.AddComponent<MainMenu_ChangeStateButton>().TargetState = MenuState.Store;
		Button("PlayButton", main).gameObject.AddComponent<MainMenu_ChangeStateButton>().TargetState = MenuState.Play;
		Button("StoreBackButton", store).gameObject.AddComponent<MainMenu_ChangeStateButton>().TargetState = MenuState.Main;
		Button("PlayBackButton", play).gameObject.AddComponent<MainMenu_ChangeStateButton>().TargetState = MenuState.Main;
		// LevelToLoad 1 is the index of Level in the Register array.
		Button("Level1Button", play).gameObject.AddComponent<MainMenu_LoadLevelButton>().LevelToLoad = 1;
		// These two buttons get no action script of their own; they are handed to
		// SettingsMenu.SettingsButtonObject and aboutUs.button further down.
		MainMenu_Button settingsButton = Button("SettingsButton", main);
		MainMenu_Button aboutButton = Button("AboutButton", main);
		MainMenu_GoToURLButton website = Obj("Website", main).AddComponent<MainMenu_GoToURLButton>();
		website.button = Button("WebsiteButton", website.gameObject);
		website.url = "http://www.example.com";
		UILabel rank = Label("RankLabel", main);
		// The rank script is given the UILabel that sits on its own object.
		rank.gameObject.AddComponent<MainMenu_RankLabel>().rankField = rank;
		// Its settingsMenu field stays empty until the settings popup is built, below.
		main.AddComponent<Settings_DisableOnPopup>();

		GameObject previewCamera = Obj("PreviewCamera", null, 0, 1, -3);
		previewCamera.AddComponent<Camera>();
		previewCamera.AddComponent<MainMenu_PlayerPreview>().previewCamera = previewCamera.GetComponent<Camera>();
		GameObject figure = Obj("MenuFigure");
		GameObject figureMesh = Obj("FigureMesh", figure);
		figureMesh.AddComponent<Animation>();
		figure.AddComponent<MainMenu_Animator>().MeshTransform = figureMesh.transform;

		UILabel score = Label("ScoreLabel", null);
		score.gameObject.AddComponent<MainMenu_ScoreText>().gui = score;

		// Leaderboard
		Obj("Leaderboard").AddComponent<MainMenu_Leaderboard>();
		GameObject board = Obj("LeaderboardView", main);
		MainMenu_Leaderboard_Controller view = board.AddComponent<MainMenu_Leaderboard_Controller>();
		view.PlayerIcons = new GUITexture[5];
		view.PlayerNames = new GUIText[5];
		view.PlayerScores = new GUIText[5];
		// The arrays are indexed 0 to 4, while the object names count from 1: index 0 gives
		// Row1Icon, Row1Name and Row1Score.
		for (int i = 0; i < 5; i++) {
			view.PlayerIcons[i] = Texture("Row" + (i + 1) + "Icon", board);
			view.PlayerNames[i] = Text("Row" + (i + 1) + "Name", board);
			view.PlayerScores[i] = Text("Row" + (i + 1) + "Score", board);
		}
		view.ErrorText = Text("LeaderboardError", board);
		view.ErrorBackground = Texture("LeaderboardErrorBackground", board);

		// Settings popup
		GameObject settings = Obj("SettingsMenu");
		SettingsMenu settingsMenu = settings.AddComponent<SettingsMenu>();
		settingsMenu.SettingsButtonObject = settingsButton.gameObject;
		Obj("SettingsBackground", settings).AddComponent<UISprite>();
		SettingsMenu_CheckBox musicBox = Obj("MusicBox", settings).AddComponent<SettingsMenu_CheckBox>();
		SettingsMenu_CheckBox soundBox = Obj("SoundBox", settings).AddComponent<SettingsMenu_CheckBox>();
		// Each settings checkbox script points to the UICheckbox on its own object. The music box
		// feeds Audio_MusicManager and the sound box feeds Audio_SoundManager.
		musicBox.checkBox = musicBox.gameObject.AddComponent<UICheckbox>();
		soundBox.checkBox = soundBox.gameObject.AddComponent<UICheckbox>();
		Sensitivity(settings);
		settingsMenu.CloseButtonObject = Button("SettingsClose", settings).gameObject;
		main.GetComponent<Settings_DisableOnPopup>().settingsMenu = settingsMenu;

		GameObject musicManager = Obj("MusicManager");
		musicManager.AddComponent<Audio_MusicManager>().MusicCheckBox = musicBox;
		Obj("SoundManager").AddComponent<Audio_SoundManager>().SoundCheckBox = soundBox;
		GameObject music = Obj("MenuMusic");
		// The menu theme is 180 s long and plays at 0.8 volume.
		Audio(music, "menu_theme", 180f).volume = 0.8f;
		music.AddComponent<Audio_MusicSource>();

		// About us
		GameObject about = Obj("AboutUs");
		MainMenu_AboutUs aboutUs = about.AddComponent<MainMenu_AboutUs>();
		aboutUs.button = aboutButton;
		aboutUs.closeButton = Button("AboutClose", about);
		aboutUs.Textures = new[] { Texture("AboutBackground", about), Texture("AboutLogo", about) };
		aboutUs.Texts = new[] { Text("AboutTitle", about, "About us"), Text("AboutCredits", about, "Made by the development team") };

		// Add-money popup
		GameObject addMoney = Obj("AddMoneyPopup");
		MainMenu_AddMoneyPopup popup = addMoney.AddComponent<MainMenu_AddMoneyPopup>();
		popup.button = Button("AddMoneyButton", store);
		popup.anchor = Obj("AddMoneyAnchor", addMoney);
		// Both coin packs start with an empty in-progress text. Only the second then gets its
		// storeID, an Amount of 50000 and its own text; the first keeps the component's own values
		// for those fields.
		popup.MoneyScripts = new MainMenu_AddCashMuney[2];
		for (int i = 0; i < 2; i++) {
			MainMenu_Button pack = Button("CoinPack" + (i + 1), popup.anchor);
			popup.MoneyScripts[i] = pack.gameObject.AddComponent<MainMenu_AddCashMuney>();
			popup.MoneyScripts[i].button = pack;
			popup.MoneyScripts[i].PurchaseInProgressText = "";
		}
		popup.MoneyScripts[1].storeID = "coin_pack_02";
		popup.MoneyScripts[1].Amount = 50000;
		popup.MoneyScripts[1].PurchaseInProgressText = "Buying 50,000 coins...";
		popup.CloseButton = Button("AddMoneyClose", popup.anchor);
		popup.PurchaseInProgressBG = Obj("PurchaseBackground", popup.anchor).AddComponent<UISprite>();
		popup.PurchaseInProgressText = Label("PurchaseText", popup.anchor);
		MainMenu_Button restore = Button("RestoreButton", popup.anchor);
		// The restore object carries two scripts, and both are given the same button.
		restore.gameObject.AddComponent<MainMenu_AddMoneyPopup_Restore>().button = restore;
		restore.gameObject.AddComponent<MainMenu_RestoreIAP>().button = restore;

		// Equipment: weapon slots, store items and the upgrade popup
		GameObject upgrade = Obj("UpgradePopup");
		MainMenu_UpgradePopup upgradePopup = upgrade.AddComponent<MainMenu_UpgradePopup>();
		upgradePopup.button = Button("UpgradeButton", store);
		upgradePopup.anchor = Obj("UpgradeAnchor", upgrade);
		upgradePopup.UpgradeButton = Button("UpgradeLevelButton", upgradePopup.anchor);
		upgradePopup.CloseButton = Button("UpgradeClose", upgradePopup.anchor);
		// The equipment manager reaches the upgrade popup through this field.
		equipmentManager.upgradePopup = upgradePopup;

		equipmentManager.WeaponSlots = new MainMenu_WeaponSlot[3];
		for (int i = 0; i < 3; i++) {
			GameObject slot = Obj("Slot" + i, store);
			slot.AddComponent<UIButton>();
			MainMenu_WeaponSlot weaponSlot = slot.AddComponent<MainMenu_WeaponSlot>();
			// The selected-mark and icon textures of each slot start hidden.
			weaponSlot.SelectedTexture = Texture("Slot" + i + "Selected", slot, false);
			weaponSlot.Icon = Texture("Slot" + i + "Icon", slot, false);
			equipmentManager.WeaponSlots[i] = weaponSlot;
		}

		List<MainMenu_ShopItem> items = new List<MainMenu_ShopItem>();
		// The names, prefabs and types arrays are parallel and indexed by i. The armor prefab
		// names match those of the armor prefabs that Level gives to ArmorSlot, which picks an
		// armor by prefab name.
		string[] names = { "Pistol", "Shotgun", "Rifle", "ReflectArmor", "SpeedArmor", "Revive" };
		string[] prefabs = { "Weapon_Pistol", "Weapon_Shotgun", "Weapon_Rifle", "Armor_Reflect", "Armor_Speed", null };
		MainMenu_ShopItem.ItemType[] types = {
			MainMenu_ShopItem.ItemType.Weapon, MainMenu_ShopItem.ItemType.Weapon, MainMenu_ShopItem.ItemType.Weapon,
			MainMenu_ShopItem.ItemType.Armor, MainMenu_ShopItem.ItemType.Armor, MainMenu_ShopItem.ItemType.Revive
		};
		for (int i = 0; i < names.Length; i++) {
			GameObject itemObject = Obj(names[i], store);
			itemObject.AddComponent<UIButton>();
			itemObject.AddComponent<UISprite>();
			MainMenu_ShopItem item = itemObject.AddComponent<MainMenu_ShopItem>();
			item.Type = types[i];
			item.State = MainMenu_ShopItem.ItemState.Equip;
			// Revive has no prefab, so its ItemPrefab is null.
			item.ItemPrefab = prefabs[i] == null ? null : Prefab(prefabs[i]);
			item.EquipButton = Button(names[i] + "Equip", itemObject);
			item.EquipedMark = Obj(names[i] + "Equiped", itemObject).AddComponent<UISprite>();
			// Revive gets zero upgrade levels; every other item gets three.
			int levels = item.Type == MainMenu_ShopItem.ItemType.Revive ? 0 : 3;
			item.UpgradeLevels = new MainMenu_ShopItem.ItemUpgradeLevel[levels];
			for (int level = 0; level < levels; level++) {
				// Within one level, the icon asset and the hidden selection texture are numbered
				// differently. Level 0 of Pistol uses the asset "Pistol_icon_0" and the child
				// object "PistolLevel1".
				item.UpgradeLevels[level] = new MainMenu_ShopItem.ItemUpgradeLevel {
					equipedTexture = new Texture(names[i] + "_icon_" + level),
					selectionTexture = Texture(names[i] + "Level" + (level + 1), itemObject, false),
				};
			}
			items.Add(item);
		}
		weaponStats.Items = items.ToArray();

		// The three popup roots listed here are the settings, add-money and upgrade popups.
		managerObject.AddComponent<MainMenu_DisableOnPopup>().popupObjects = new[] { settings, addMoney, upgrade };

		// GUI parents, each with text and texture children, the viewport camera and the tiled background
		GameObject news = Obj("NewsPanel");
		// Each panel has a background texture on the parent object plus text and texture children,
		// and both parent scripts are on the parent.
		GUITexture newsBackground = news.AddComponent<GUITexture>();
		newsBackground.texture = new Texture("NewsBackground");
		newsBackground.pixelInset = new Rect(10, 300, 300, 120);
		Texture("NewsIcon", news).pixelInset = new Rect(20, 380, 32, 32);
		Text("NewsTitle", news, "Daily goals");
		Text("NewsBody", news, "New goals every day");
		news.AddComponent<MainMenu_GUITextParent>();
		news.AddComponent<MainMenu_GUITextureParent>();
		GameObject badges = Obj("BadgePanel");
		GUITexture badgeBackground = badges.AddComponent<GUITexture>();
		badgeBackground.texture = new Texture("BadgeBackground");
		badgeBackground.pixelInset = new Rect(500, 300, 200, 100);
		Text("BadgeCaption", badges, "Badges");
		Texture("Badge1", badges).pixelInset = new Rect(510, 310, 32, 32);
		Texture("Badge2", badges).pixelInset = new Rect(550, 310, 32, 32);
		badges.AddComponent<MainMenu_GUITextParent>();
		badges.AddComponent<MainMenu_GUITextureParent>();

		GameObject viewportCamera = Obj("ViewportCamera");
		UIViewport viewport = viewportCamera.AddComponent<UIViewport>();
		// The viewport corners are at z = 5, from top-left (-2, 1) to bottom-right (1, -1).
		viewport.topLeft = Obj("ViewTopLeft", null, -2, 1, 5).transform;
		viewport.bottomRight = Obj("ViewBottomRight", null, 1, -1, 5).transform;
		viewport.fullSize = 1f;
		Obj("TiledBackground").AddComponent<UITiledSprite>();
	}

	/// <summary>Scene 1: the level.</summary>
	public static void Level() {
		GameObject mainCamera = Obj("Main Camera", null, 0, 2, -4);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<GlowEffect>();
		CameraTest cameraScript = mainCamera.AddComponent<CameraTest>();
		cameraScript.target = Obj("CameraTarget", null, 0, 1.5f, 0).transform;
		// 1 << 8 equals 256, so only the wall layer is in this mask.
		cameraScript.hitLayer = 1 << WallLayer;

		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		player.AddComponent<PlayerManager>();
		player.AddComponent<TP_Motor>();
		TP_Controller controller = player.AddComponent<TP_Controller>();
		player.AddComponent<Targeting>();
		PlayerArmor armor = player.AddComponent<PlayerArmor>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		ArmorSlot armorSlot = player.AddComponent<ArmorSlot>();
		player.AddComponent<AudioListener>();
		PlayerItemPickupFX pickupFX = player.AddComponent<PlayerItemPickupFX>();
		Obj("PlayerBody", player).AddComponent<Renderer>().sharedMaterial = new Material("Granny");
		GameObject bones = Obj("PlayerBones", player);
		// Head is created at world height 1.7 under Spine at height 1, both under PlayerBones.
		Obj("Head", Obj("Spine", bones, 0, 1, 0), 0, 1.7f, 0);
		pickupFX.PickupRing = Obj("PickupRing", player);
		pickupFX.PickupRing.AddComponent<UISprite>();
		foreach (string tween in new[] { "scale", "fade" })
			pickupFX.PickupRing.AddComponent<iTweenEvent>().tweenName = tween;
		cameraScript.soldier = player.transform;

		GameObject ragdollObject = Obj("Ragdoll");
		RagdollController ragdoll = ragdollObject.AddComponent<RagdollController>();
		ragdoll.modelMesh = Obj("RagdollBones", ragdollObject).transform;
		GameObject spine = Obj("RagdollSpine", ragdoll.modelMesh.gameObject);
		spine.AddComponent<Rigidbody>().isKinematic = true;
		Obj("RagdollHead", spine).AddComponent<Rigidbody>().isKinematic = true;
		// The ragdoll is built with kinematic bodies and then deactivated, so Show omits it until
		// it is activated.
		ragdollObject.SetActive(false);

		GameObject deathCamera = Obj("DeathCamera");
		deathCamera.AddComponent<Camera>();

		// HUD and menus
		GameObject bars = Obj("HUD_Bars");
		bars.AddComponent<HUD_IngameAnchor>();
		health.healthBar = Obj("HealthBar", bars).AddComponent<UISlider>();
		armor.ArmorBar = Obj("ArmorBar", bars).AddComponent<UISlider>();
		GameObject crosshair = Obj("HUD_Crosshair");
		crosshair.AddComponent<HUD_IngameAnchor>();
		Obj("Crosshair", crosshair).AddComponent<UISprite>();
		health.YouDied = Obj("YouDied").AddComponent<UISprite>();
		health.controller = controller;
		health.maxHealth = 100;
		health.Mesh = player.transform;
		health.boneMeshParent = bones.transform;
		health.Ragdoll = ragdoll;
		// The death camera object gets its Player_DeathCamera script here, while the script is
		// assigned to health.
		health.deathCamera = deathCamera.AddComponent<Player_DeathCamera>();

		GameObject gameOver = Obj("GameOverMenu");
		GameOver_Menu gameOverMenu = gameOver.AddComponent<GameOver_Menu>();
		gameOverMenu.menu = Obj("GameOverPanel", gameOver);
		Label("GameOverTitle", gameOverMenu.menu, "Game Over");
		Button("RetryButton", gameOverMenu.menu).gameObject.AddComponent<MainMenu_LoadLevelButton>().LevelToLoad = 1;
		Button("MenuButton", gameOverMenu.menu).gameObject.AddComponent<MainMenu_LoadLevelButton>().LevelToLoad = 0;
		// Only the panel is hidden; the GameOverMenu object holding the script stays active. Retry
		// reloads scene 1 and Menu loads scene 0.
		gameOverMenu.menu.SetActive(false);

		GameObject revive = Obj("ReviveMenu");
		HUD_RevivePlayer reviveScript = revive.AddComponent<HUD_RevivePlayer>();
		reviveScript.menu = Obj("RevivePanel", revive);
		Label("ReviveTitle", reviveScript.menu, "Revive?");
		reviveScript.menu.SetActive(false);

		cameraScript.Sensitivity = Sensitivity(Obj("PauseSettings"));
		Obj("SwipeLook").AddComponent<SwipeLook>();
		Obj("LookPivot").AddComponent<CameraLook>();

		// Armor the menu can equip
		GameObject reflect = Prefab("Armor_Reflect");
		reflect.AddComponent<ArmorEffect_Reflect>().ArmorTexture = new Texture("ReflectArmorTexture");
		GameObject speed = Prefab("Armor_Speed");
		speed.AddComponent<ArmorEffect_Speed>().ArmorTexture = new Texture("SpeedArmorTexture");
		// ArmorSlot falls back to index 0, so Armor_Reflect is used when no saved name matches.
		armorSlot.ArmorPrefabs = new[] { reflect, speed };

		// Audio
		GameObject taunts = Obj("TauntAudio");
		taunts.AddComponent<AudioSource>();
		Audio_TauntManager tauntManager = taunts.AddComponent<Audio_TauntManager>();
		// There are 3 kill clips, 3 hit clips, 2 headshot clips and 2 boring clips.
		tauntManager.EnemyKilledClips = Clips("taunt_kill", 3);
		tauntManager.PlayerHitClips = Clips("taunt_hit", 3);
		tauntManager.HeadshotClips = Clips("taunt_headshot", 2);
		tauntManager.BoringClips = Clips("taunt_boring", 2);
		taunts.AddComponent<Audio_SoundSource>();
		GameObject hitmarker = Obj("HitmarkerAudio");
		hitmarker.AddComponent<AudioSource>();
		Audio_Hitmarker hitmarkerScript = hitmarker.AddComponent<Audio_Hitmarker>();
		hitmarkerScript.HitmarkerClip = new AudioClip("hitmarker", 0.2f);
		hitmarkerScript.HeadshotClip = new AudioClip("headshot", 0.4f);
		hitmarker.AddComponent<Audio_SoundSource>();

		// Guards, their spawners and the objectives they attack
		GameObject enemies = Obj("Enemies");
		enemies.AddComponent<EnemyManager>();
		EnemySpawnManager spawnManager = enemies.AddComponent<EnemySpawnManager>();
		// Each pair is an x and z position. The exit is at 0.8·x and z − 5, so Spawner1 at (15,
		// 25) walks out to (12, 0, 20) and Spawner3 at (0, 35) walks out to (0, 0, 30).
		float[][] spawnPoints = { new[] { 15f, 25f }, new[] { -15f, 25f }, new[] { 0f, 35f } };
		spawnManager.Spawners = new EnemySpawner[spawnPoints.Length];
		for (int i = 0; i < spawnPoints.Length; i++) {
			float x = spawnPoints[i][0], z = spawnPoints[i][1];
			EnemySpawner spawner = Obj("Spawner" + (i + 1), null, x, 0, z).AddComponent<EnemySpawner>();
			spawner.MoveTarget = Obj("Spawner" + (i + 1) + "Exit", null, x * 0.8f, 0, z - 5).transform;
			// RequestRespawn scans the spawners in this order, so Spawner1 is handed out first
			// whenever it is free.
			spawnManager.Spawners[i] = spawner;
		}
		EnemyController.EnemyState[] defaults = { EnemyController.EnemyState.Wander, EnemyController.EnemyState.Move, EnemyController.EnemyState.Follow };
		for (int i = 0; i < defaults.Length; i++) {
			// All three guards start at (0, 0, 50). Guard1 defaults to Wander, Guard2 to Move and
			// Guard3 to Follow.
			GameObject guard = Obj("Guard" + (i + 1), null, 0, 0, 50);
			guard.layer = EnemyLayer;
			guard.AddComponent<Collider>().size = new Vector3(1, 2, 1);
			guard.AddComponent<Rigidbody>().isKinematic = true;
			EnemyController_Guard guardScript = guard.AddComponent<EnemyController_Guard>();
			guardScript.DefaultState = defaults[i];
			guardScript.CanRespawn = true;
			// The respawn delays are 3, 4 and 5 seconds.
			guardScript.RespawnDelay = 3f + i;
			guardScript.AttackDistance = 8f;
			guard.AddComponent<EnemySteering_MoveToPos>();
			guard.AddComponent<EnemySteering_Wander>();
			guard.AddComponent<Enemy_Sensor_Vision>().ObstacleMask = 1 << WallLayer;
			guard.AddComponent<Enemy_Sensor_Hearing>();
			// The gun is added after the guard script because its Awake looks up the object's
			// EnemyController and registers itself as its ActiveWeapon.
			guard.AddComponent<EnemyWeapon_Gun>();
		}
		foreach (float x in new[] { 30f, -30f }) {
			// A positive x gives StatueEast at x 30 and a negative one gives StatueWest at x −30,
			// both at z = 10.
			GameObject statue = Obj(x > 0 ? "StatueEast" : "StatueWest", null, x, 0, 10);
			statue.AddComponent<Collider>().size = new Vector3(2, 3, 2);
			statue.AddComponent<TargetObjectiveHealth>();
		}

		GameObject wall = Obj("Wall", null, 0, 1.5f, -12);
		wall.layer = WallLayer;
		wall.AddComponent<Collider>().size = new Vector3(20, 4, 1);

		// Pickups
		GameObject bag = Obj("Bag", null, 6, 0, 0);
		// Both pickups are triggers. AmmoPackPickup reacts only to an object tagged "Player".
		bag.AddComponent<Collider>().isTrigger = true;
		bag.AddComponent<Bag>().PickupParticles = Prefab("PickupParticles").AddComponent<ParticleEmitter>();
		GameObject ammo = Obj("AmmoPack", null, -6, 0, 0);
		ammo.AddComponent<Collider>().isTrigger = true;
		ammo.AddComponent<AmmoPackPickup>();

		// Helicopter gunner and the dancer
		GameObject heli = Obj("Heli", null, 0, 15, 40);
		// The seat is given in world coordinates, at (1, 14, 40), as a child of Heli; HeliGunner
		// itself has no parent.
		GameObject seat = Obj("HeliSeat", heli, 1, 14, 40);
		Obj("HeliGunner").AddComponent<PlayerController>().HeliSeat = seat.transform;

		GameObject dancer = Obj("Dancer", null, 10, 0, 20);
		dancer.AddComponent<Animation>();
		HarlemShake_Animator shake = dancer.AddComponent<HarlemShake_Animator>();
		shake.animations = new List<AnimationPartProperties>();
		string[] parts = { "Hips", "Arms", "Head" };
		for (int i = 0; i < parts.Length; i++) {
			shake.animations.Add(new AnimationPartProperties {
				mixingTransform = Obj("Dancer" + parts[i], dancer).transform,
				mixingAnimation = new AnimationClip("shake_" + parts[i].ToLower()),
				speed = 1f + 0.25f * i,
			});
		}

		// This object has the same two components as the menu's DailyGoals.
		GameObject goals = Obj("DailyGoals");
		goals.AddComponent<DailyGoalManager>();
		goals.AddComponent<DeleteStatsYOLO>();
	}
}
