/*
 * Exercises the guard enemies of scene 1 through the simulated world. The tests cover how guards
 * appear at free EnemySpawner objects and how EnemyController_Guard moves between its states
 * (Spawn, Wander, Move, Hit, Attack, Follow) in response to sight, hearing, hits, game over and
 * death. They also check how a guard chooses among its Targets. The remaining tests cover the
 * taunt and hitmarker audio singletons and an animation that mixes body parts on separate layers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using EnemyState = EnemyController.EnemyState;

public class GuardTests {
	/// <summary>
	/// Looked up on each use because tests move the player and compare transforms by reference.
	/// </summary>
	private static Transform Player { get { return World.Find("Player").transform; } }

	/// <summary>
	/// Triggers the spawn at once and runs frames until the guard leaves Spawn. The loop stops at
	/// 300 frames so a stuck guard cannot hang the test, and three more frames let the next state
	/// take hold.
	/// </summary>
	private static EnemyController_Guard Spawned(string name) {
		World.Start(1);
		World.Quiet();
		EnemyController_Guard guard = World.Guard(name);
		guard.Invoke("SetStateToSpawn", 0);
		for (int i = 0; i < 300 && guard.State == EnemyState.Spawn; i++) World.Run(World.Frame);
		World.Run(3 * World.Frame);
		return guard;
	}

	[Fact]
	public void GuardsSpawnWalkOutAndAttackTheObjectivesAndThePlayer() {
		// A fixed seed makes the random choices repeatable, so the targets asserted for Guard2 and
		// Guard3 stay the same.
		Random.seed = 7;
		World.Start(1);
		Assert.Null(World.Find("Guard1"));
		EnemySpawner spawner = World.Find<EnemySpawner>("Spawner1");
		// Guard1 appears after about 3.1 seconds and keeps its spawner busy through the spawn,
		// which is over 1.6 seconds later.
		World.Run(3.1f);
		EnemyController_Guard guard1 = World.Guard("Guard1");
		Assert.True(guard1.gameObject.activeSelf);
		Assert.Equal(EnemyState.Spawn, guard1.State);
		Assert.True(spawner.Busy);
		World.Run(1.6f);
		Assert.False(spawner.Busy);
		Assert.Equal(EnemyState.Wander, guard1.State);

		// Fifteen seconds on, one guard is attacking and has already damaged StatueWest below 500,
		// while another targets the player and has cut the armor below 100.
		World.Run(15f);
		EnemyController_Guard guard2 = World.Guard("Guard2"), guard3 = World.Guard("Guard3");
		Assert.Equal(EnemyState.Attack, guard2.State);
		Assert.Same(World.Find("StatueWest").transform, guard2.CurrentTarget);
		Assert.True(World.Find<TargetObjectiveHealth>("StatueWest").CurHealth < 500);
		Assert.Same(Player, guard3.CurrentTarget);
		Assert.True(World.Find<PlayerArmor>("Player").CurArmor < 100);
	}

	[Fact]
	public void AGuardAppearsOnlyAtAFreeSpawnerAndWithoutObjectivesFollowsThePlayer() {
		World.Start(1);
		EnemySpawner[] spawners = { World.Find<EnemySpawner>("Spawner1"), World.Find<EnemySpawner>("Spawner2"), World.Find<EnemySpawner>("Spawner3") };
		// With every spawner busy, Guard1 cannot appear and logs that no spawner was found.
		foreach (EnemySpawner spawner in spawners) spawner.Busy = true;
		Assert.Contains("Guard1 no spawner found", World.Log(() => World.Run(3.1f)));
		Assert.Null(World.Find("Guard1"));

		foreach (EnemySpawner spawner in spawners) spawner.Busy = false;
		// Guard3's pending spawn is cancelled so it cannot take a freed spawner. Guard2, with no
		// objectives left, follows the player.
		World.Guard("Guard3").CancelInvoke("SetStateToSpawn");
		EnemyController_Guard guard2 = World.Guard("Guard2");
		guard2.Targets.Clear();
		World.Run(4f);
		Assert.Equal(EnemyState.Follow, guard2.State);
		Assert.Same(Player, guard2.CurrentTarget);
		Assert.True(World.Guard("Guard1").gameObject.activeSelf);
	}

	[Fact]
	public void TheNearestObjectiveIsChosenAndTiesGoToTheEarlier() {
		World.Start(1);
		EnemyController_Guard guard = World.Guard("Guard1");
		// With the guard at the origin, east and west both lie 5 away, and the tie goes to east as
		// the earlier list entry. Near lies 3 away and wins, and FindClosestTarget also stores it
		// as CurrentTarget.
		guard.transform.position = Vector3.zero;
		Transform east = new GameObject("East").transform, west = new GameObject("West").transform, near = new GameObject("Near").transform;
		east.position = new Vector3(5, 0, 0);
		west.position = new Vector3(-5, 0, 0);
		near.position = new Vector3(0, 0, 3);
		guard.Targets = new List<Transform> { east, west };
		Assert.Same(east, guard.FindClosestTarget());
		guard.Targets.Add(near);
		Assert.Same(near, guard.FindClosestTarget());
		Assert.Same(near, guard.CurrentTarget);
	}

	[Fact]
	public void SightHearingHitsGameOverAndDeathDriveTheGuard() {
		EnemyController_Guard guard = Spawned("Guard1");
		Assert.Equal(EnemyState.Wander, guard.State);

		// Another guard's hearing sensor reports a position 10 units east, and the wandering guard
		// moves toward StatueEast.
		World.Guard("Guard2").GetComponent<Enemy_Sensor_Hearing>().NotifyEnemies(guard.transform.position + new Vector3(10, 0, 0));
		World.Run(3 * World.Frame);
		Assert.Equal(EnemyState.Move, guard.State);
		Assert.Same(World.Find("StatueEast").transform, guard.CurrentTarget);

		// A 40-point hit puts the guard in Hit, and it is back in Move within 0.6 seconds.
		guard.HealthScript.AdjustCurrentHealth(-40);
		World.Run(3 * World.Frame);
		Assert.Equal(EnemyState.Hit, guard.State);
		World.Run(0.6f);
		Assert.Equal(EnemyState.Move, guard.State);

		// The player is placed 3 units ahead along the guard's facing, so sight switches the
		// target to the player and the state to Attack.
		Player.position = guard.transform.position + guard.transform.forward * 3;
		World.Run(6 * World.Frame);
		Assert.Same(Player, guard.CurrentTarget);
		Assert.Equal(EnemyState.Attack, guard.State);

		// In GameOver the guard must not move and its agent velocity must be zero. The state goes
		// back to Play for the steps that follow.
		PlayerManager.State = GameState.GameOver;
		Vector3 stopped = guard.transform.position;
		World.Run(1f);
		Assert.Equal(stopped, guard.transform.position);
		Assert.Equal(Vector3.zero, guard.Agent.velocity);
		PlayerManager.State = GameState.Play;

		// A lethal hit deactivates the guard at once and counts one kill. About 3.2 seconds later
		// the guard is active again with full health of 100.
		guard.HealthScript.AdjustCurrentHealth(-1000);
		Assert.False(guard.gameObject.activeSelf);
		Assert.Equal(1, LevelStats.EnemiesKilled);
		World.Run(3.2f);
		Assert.True(guard.gameObject.activeSelf);
		Assert.Equal(100, guard.HealthScript.CurHealth);
	}

	[Fact]
	public void OnlyAGuardInTheLineOfFireMovesTheShooterAside() {
		EnemyController_Guard guard = Spawned("Guard1");
		// Zero damage keeps the player alive while the guard keeps shooting.
		guard.GetComponent<EnemyWeapon_Gun>().Damage = 0;
		EnemySteering_MoveToPos move = guard.GetComponent<EnemySteering_MoveToPos>();
		Vector3 target = move.Target;
		Player.position = guard.transform.position + guard.transform.forward * 3;
		World.Run(0.5f);
		Assert.Equal(EnemyState.Attack, guard.State);
		Assert.Equal(target, move.Target);

		// An enemy-layer collider placed midway between guard and player stands in the line of
		// fire. The guard's move target then shifts to about 4 units from it, checked to 2
		// decimals.
		GameObject other = new GameObject("OtherGuard");
		other.layer = Scenes.EnemyLayer;
		other.AddComponent<Collider>();
		other.transform.position = (guard.transform.position + Player.position) * 0.5f;
		World.Run(0.5f);
		Assert.Equal(4f, Vector3.Distance(guard.transform.position, move.Target), 2);
	}

	[Fact]
	public void TauntsFireByTheirChanceAndNeverCutAPlayingClip() {
		World.Start(1);
		World.Quiet();
		Audio_TauntManager taunts = Audio_TauntManager.Instance;
		// A chance of -1 never plays the kill taunt and 100 always does. A player-hit taunt with
		// chance 100 must not replace a kill clip that is still playing.
		taunts.EnemyKilledTauntChance = -1;
		World.Guard("Guard1").HealthScript.AdjustCurrentHealth(-1000);
		Assert.False(taunts.audio.isPlaying);
		taunts.EnemyKilledTauntChance = 100;
		World.Guard("Guard2").HealthScript.AdjustCurrentHealth(-1000);
		Assert.True(taunts.audio.isPlaying);
		Assert.Contains(taunts.audio.clip, taunts.EnemyKilledClips);
		taunts.PlayerHitTauntChance = 100;
		taunts.PlayPlayerHit();
		Assert.Contains(taunts.audio.clip, taunts.EnemyKilledClips);
	}

	[Fact]
	public void TheBoringTauntNeedsTenSecondsWithoutAction() {
		// Both runs idle 9.8 seconds without a taunt. At 10.1 seconds the boring taunt plays only
		// when there was no kill, because the kill at 5 seconds restarts the ten-second wait. The
		// later 10-second run after the kill then lets it play.
		foreach (bool kill in new[] { false, true }) {
			World.Start(1);
			World.Quiet();
			Audio_TauntManager taunts = Audio_TauntManager.Instance;
			taunts.BoringTauntChance = 100;
			taunts.EnemyKilledTauntChance = -1;
			World.Run(5f);
			if (kill) World.Guard("Guard1").HealthScript.AdjustCurrentHealth(-1000);
			World.Run(4.8f);
			Assert.False(taunts.audio.isPlaying);
			World.Run(0.3f);
			Assert.Equal(!kill, taunts.audio.isPlaying);
		}
		World.Run(10f);
		Assert.True(Audio_TauntManager.Instance.audio.isPlaying);
	}

	[Fact]
	public void HitmarkerPitchStaysWithinRangeAndNoClipIsCut() {
		World.Start(1);
		Audio_Hitmarker hitmarker = Audio_Hitmarker.Instance;
		// Over 30 rounds each hitmarker gets a pitch from 0.8 to 1.2, and a headshot right after
		// it cannot cut the hitmarker clip. After the last 0.3-second wait the clip is free and
		// the headshot plays.
		for (int i = 0; i < 30; i++) {
			hitmarker.PlayHitmarker();
			Assert.InRange(hitmarker.audio.pitch, 0.8f, 1.2f);
			hitmarker.PlayHeadshot();
			Assert.Equal("hitmarker", hitmarker.audio.clip.name);
			World.Run(0.3f);
		}
		hitmarker.PlayHeadshot();
		Assert.Equal("headshot", hitmarker.audio.clip.name);
	}

	[Fact]
	public void TheMixingAnimatorPlaysEachPartOnItsOwnLayerAndSpeed() {
		World.Start(1);
		Animation dancer = World.Find<Animation>("Dancer");
		// Part i sits on layer i+1 with speed 1 + 0.25·i: hips on 1 at 1.0, arms on 2 at 1.25, and
		// head on 3 at 1.5. Each part has a single mixing transform.
		string[] parts = { "shake_hips", "shake_arms", "shake_head" };
		for (int i = 0; i < parts.Length; i++) {
			Assert.True(dancer.IsPlaying(parts[i]));
			Assert.Equal(i + 1, dancer[parts[i]].layer);
			Assert.Equal(1f + 0.25f * i, dancer[parts[i]].speed);
			Assert.Single(dancer[parts[i]].mixingTransforms);
		}
	}
}
