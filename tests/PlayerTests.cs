/*
 * Covers the player in scene 1. Damage goes to armor before health, and armor depletes, counts and
 * recharges. Death leads to GameOver with a ragdoll, the death camera and the HUD removed, then a
 * game-over or revive panel. Other tests cover armor chosen in the menu store, reflect and speed
 * armor, movement and the camera driven by input axes and aiming, pickups, and a gunner that
 * follows its helicopter seat. Gun turns Guard3's weapon into a controlled damage source.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {
	private static PlayerHealth Health { get { return World.Find<PlayerHealth>("Player"); } }
	private static Transform Player { get { return World.Find("Player").transform; } }

	/// <summary>
	/// Aims Guard3's gun at the player with the given damage, no spread and a fire rate of 0, so
	/// each FireWeapon call lands one known hit.
	/// </summary>
	private static EnemyWeapon_Gun Gun(int damage) {
		EnemyWeapon_Gun gun = World.Guard("Guard3").GetComponent<EnemyWeapon_Gun>();
		gun.ControllerScript.CurrentTarget = Player;
		gun.Damage = damage;
		gun.SpreadPerShot = 0;
		gun.FireRate = 0;
		return gun;
	}

	[Fact]
	public void GuardShotsTakeArmorThenHealthAndDeathEndsTheRound() {
		World.Start(1);
		World.Quiet();
		PlayerHealth health = Health;
		PlayerArmor armor = health.Armor;
		EnemyWeapon_Gun gun = Gun(40);
		// Two 40-point shots take the armor from 100 to 20. The third depletes it to 0, counts
		// once and turns on the glow, yet leaves health at 100. A fourth shot brings health to 60,
		// shown as a 0.6 bar.
		for (int i = 0; i < 2; i++) {
			gun.FireWeapon();
			World.Run(0.5f);
		}
		Assert.Equal(20f, armor.CurArmor);
		Assert.False(armor.Depleted);
		gun.FireWeapon();
		World.Run(0.5f);
		Assert.True(armor.Depleted);
		Assert.Equal(0f, armor.CurArmor);
		Assert.Equal(1, LevelStats.ArmorDepletedCounter);
		Assert.True(World.Find<GlowEffect>("Main Camera").enabled);
		Assert.Equal(100, health.curHealth);
		gun.FireWeapon();
		World.Run(0.5f);
		Assert.Equal(60, health.curHealth);
		Assert.Equal(0.6f, World.Find<UISlider>("HealthBar").sliderValue, 3);

		// After 2.5 seconds the depleted armor has recharged to above zero.
		World.Run(2.5f);
		Assert.False(armor.Depleted);
		Assert.True(armor.CurArmor > 0);

		// At 100 damage the first shot empties the recharged armor and the second ends the round
		// with 60 health left.
		gun.Damage = 100;
		gun.FireWeapon();
		World.Run(0.5f);
		gun.FireWeapon();
		World.Run(World.Frame);
		Assert.Equal(GameState.GameOver, PlayerManager.State);
		Assert.Null(World.Find("Player"));
		Assert.NotNull(World.Find("Ragdoll"));
		Assert.False(World.Find<Rigidbody>("RagdollHead").isKinematic);
		Assert.True(World.Find<Camera>("DeathCamera").enabled);
		Assert.Null(World.Find("HUD_Bars"));
		Assert.Null(World.Find("HUD_Crosshair"));
		Assert.True(World.Find<UISprite>("YouDied").enabled);
		Assert.Null(World.Find("GameOverPanel"));
		// Five seconds after death the YouDied sprite is hidden and the game-over panel appears.
		World.Run(5f);
		Assert.NotNull(World.Find("GameOverPanel"));
		Assert.False(World.Find<UISprite>("YouDied").enabled);
	}

	[Fact]
	public void ArmorDepletesOnlyBelowZeroRechargesAfterTheDelayAndHealthKillsOnlyBelowZero() {
		World.Start(1);
		World.Quiet();
		PlayerHealth health = Health;
		// Armor at exactly 0 is not depleted, and only the next hit below zero depletes it. The
		// depletion still counts once, and it lasts through 1.5 seconds but not 2.5.
		health.AdjustCurrentHealth(-100);
		Assert.False(health.Armor.Depleted);
		health.AdjustCurrentHealth(-1);
		health.AdjustCurrentHealth(-1);
		Assert.True(health.Armor.Depleted);
		Assert.Equal(1, LevelStats.ArmorDepletedCounter);
		World.Run(1.5f);
		Assert.True(health.Armor.Depleted);
		World.Run(1f);
		Assert.False(health.Armor.Depleted);

		health.AdjustCurrentHealth(-1);
		// Health at exactly 0 keeps the round in Play, and only the hit below zero kills.
		health.AdjustCurrentHealth(-health.curHealth);
		Assert.Equal(0, health.curHealth);
		Assert.Equal(GameState.Play, PlayerManager.State);
		// With a revive script set and no ragdoll, death shows the revive panel, and no game-over
		// panel appears even after 6 seconds.
		health.ReviveScript = World.Find<HUD_RevivePlayer>("ReviveMenu");
		health.Ragdoll = null;
		health.AdjustCurrentHealth(-1);
		Assert.Equal(GameState.GameOver, PlayerManager.State);
		Assert.True(World.Find<Camera>("DeathCamera").enabled);
		Assert.NotNull(World.Find("RevivePanel"));
		World.Run(6f);
		Assert.Null(World.Find("GameOverPanel"));
	}

	[Fact]
	public void TheArmorEquippedInTheMenuIsWornAndSpeedsThePlayerWhileDepleted() {
		World.Start(0);
		World.Tap("StoreButton");
		// The speed armor equipped in the store is the only armor worn in level 1. Depleting it
		// sets SpeedModifier to 10, and the recharge after 2.5 seconds sets it back to 0.
		World.Tap("SpeedArmorEquip");
		World.Tap("StoreBackButton");
		World.Tap("PlayButton");
		World.Tap("Level1Button");
		World.Run(World.Frame);
		World.Quiet();
		Assert.NotNull(World.Find("Armor_Speed(Clone)"));
		Assert.Null(World.Find("Armor_Reflect(Clone)"));
		TP_Motor motor = World.Find<TP_Motor>("Player");
		Health.AdjustCurrentHealth(-101);
		Assert.Equal(10f, motor.SpeedModifier);
		World.Run(2.5f);
		Assert.Equal(0f, motor.SpeedModifier);
	}

	[Fact]
	public void ReflectArmorHurtsTheShooterByThisHitTimesTheMultiplier() {
		World.Start(1);
		World.Quiet();
		Assert.NotNull(World.Find("Armor_Reflect(Clone)"));
		EnemyWeapon_Gun gun = Gun(7);
		EnemyHealth shooter = gun.ControllerScript.HealthScript;
		shooter.MaxHealth = shooter.CurHealth = 1000;
		// The armor is depleted first, so the 7-point shot reaches the reflect armor. The shooter
		// then loses 70, going from 1000 to 930.
		Health.AdjustCurrentHealth(-101);
		gun.FireWeapon();
		Assert.Equal(930, shooter.CurHealth);
	}

	[Fact]
	public void AxesMoveThePlayerAndTheCameraFollowsAndZoomsWhenAiming() {
		World.Start(1);
		World.Quiet();
		Camera camera = World.Find<Camera>("Main Camera");
		// Full forward input for 1 second, then 0.5 seconds of coasting, leaves the player and the
		// distance stat at about 5. The camera stays 3 to 4.5 units behind.
		EngineHost.SetAxis("Vertical", 1);
		World.Run(1f);
		EngineHost.SetAxis("Vertical", 0);
		World.Run(0.5f);
		Assert.InRange(Player.position.z, 4.5f, 5.5f);
		Assert.InRange(LevelStats.DistanceTravelled, 4.5f, 5.5f);
		Vector3 offset = camera.transform.position - Player.position;
		Assert.InRange(offset.z, -4.5f, -3f);

		// The right mouse key toggles aim mode: the field of view narrows to about 30 within a
		// second and returns to about 60 after the second press.
		World.Key(KeyCode.Mouse1);
		World.Run(1f);
		Assert.True(World.Find<TP_Controller>("Player").AimMode);
		Assert.InRange(camera.fieldOfView, 30f, 31f);
		World.Key(KeyCode.Mouse1);
		World.Run(1f);
		Assert.InRange(camera.fieldOfView, 59f, 60f);
	}

	[Fact]
	public void AWallBehindPullsTheCameraInAndSensitivityScalesTheTurn() {
		World.Start(1);
		World.Quiet();
		Camera camera = World.Find<Camera>("Main Camera");
		// With the player near the scene's back edge, the camera is pulled in to within 3 units of
		// the player.
		Player.position = new Vector3(0, 0, -9.5f);
		World.Run(0.5f);
		Assert.InRange(Vector3.Distance(camera.transform.position, Player.position), 0f, 3f);

		CameraTest cameraScript = camera.GetComponent<CameraTest>();
		float[] turns = new float[2];
		int[] sensitivities = { 1, 10 };
		// One frame of Mouse X at 10 turns the camera 2.8 at sensitivity 1 and 10 at sensitivity
		// 10.
		EngineHost.SetAxis("Mouse X", 10);
		for (int i = 0; i < 2; i++) {
			cameraScript.Sensitivity.SensValue = sensitivities[i];
			float before = cameraScript.X;
			World.Run(World.Frame);
			turns[i] = cameraScript.X - before;
		}
		Assert.Equal(2.8f, turns[0], 3);
		Assert.Equal(10f, turns[1], 3);
	}

	[Fact]
	public void AimingTurnsTowardTheTargetedGuardAndSwipesTurnTheLook() {
		World.Start(1);
		World.Quiet();
		EnemyController_Guard guard = World.Guard("Guard1");
		guard.Invoke("SetStateToSpawn", 0);
		World.Run(World.Frame);
		// The spawned guard moved to (10, 0, 10) becomes the targeted enemy. Pressing aim then
		// turns the camera's X into the 30–50 range.
		guard.transform.position = new Vector3(10, 0, 10);
		World.Run(World.Frame);
		Assert.Same(guard, World.Find<Targeting>("Player").TargetEnemy);
		CameraTest cameraScript = World.Find<CameraTest>("Main Camera");
		World.Key(KeyCode.Mouse1);
		Assert.InRange(cameraScript.X, 30f, 50f);

		Transform look = World.Find("LookPivot").transform;
		// One frame of Mouse Y at 1 sets the LookPivot yaw to 15.
		EngineHost.SetAxis("Mouse Y", 1);
		World.Run(World.Frame);
		Assert.Equal(15f, look.eulerAngles.y, 2);
	}

	[Fact]
	public void OnlyThePlayerTakesABagAndAnAmmoPackShowsThePickupRingForItsTime() {
		World.Start(1);
		World.Quiet();
		Vector3 bag = World.Find("Bag").transform.position;
		// A crate with a collider on the bag's spot does not take it, while the player does and
		// leaves pickup particles behind.
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<Collider>();
		crate.transform.position = bag;
		World.Run(World.Frame);
		Assert.NotNull(World.Find("Bag"));
		Player.position = bag;
		World.Run(World.Frame);
		Assert.Null(World.Find("Bag"));
		Assert.NotNull(World.Find("PickupParticles(Clone)"));

		Assert.Null(World.Find("PickupRing"));
		// The ammo pack creates the pickup ring with its scale and fade tweens playing, and the
		// ring is gone within 0.6 seconds.
		Player.position = World.Find("AmmoPack").transform.position;
		World.Run(World.Frame);
		Assert.Null(World.Find("AmmoPack"));
		Assert.NotNull(World.Find("PickupRing"));
		Assert.True(iTweenEvent.GetEvent(World.Find("PickupRing"), "scale").playing);
		Assert.True(iTweenEvent.GetEvent(World.Find("PickupRing"), "fade").playing);
		World.Run(0.6f);
		Assert.Null(World.Find("PickupRing"));
	}

	[Fact]
	public void TheHeliGunnerRidesItsSeat() {
		World.Start(1);
		Transform seat = World.Find("HeliSeat").transform;
		// After one frame the gunner matches the moved seat's position and its 90-degree yaw.
		seat.position = new Vector3(3, 20, 7);
		seat.rotation = Quaternion.Euler(0, 90, 0);
		World.Run(World.Frame);
		Transform gunner = World.Find("HeliGunner").transform;
		Assert.Equal(seat.position, gunner.position);
		Assert.Equal(90f, gunner.eulerAngles.y, 2);
	}
}
