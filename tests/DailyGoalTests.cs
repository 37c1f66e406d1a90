/*
 * Runs the daily-goal system inside a simulated game world. World.Start and World.Restart load a
 * scene, and a Restart callback can edit PlayerPrefs before the load reads them. World.Run
 * advances time, and DailyGoalManager.Instance.Goals holds three slots whose IDs and completion
 * flags persist as "DailyGoalID{slot}" and "DailyGoalsCompleted{slot}". Goals built directly with
 * new are driven by calling Update by hand against LevelStats counters. The tests check
 * persistence, rerolling, completion timing, and the special rules of the per-minute and no-kill
 * goals.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyGoalTests {
	/// <summary>
	/// Read through the singleton on every access, so after a Restart the assertions see the newly
	/// loaded manager's goals rather than an old array.
	/// </summary>
	private static IDailyGoal[] Goals { get { return DailyGoalManager.Instance.Goals; } }

	/// <summary>
	/// Called before each goal is built by hand, so LevelStats counters come from a freshly started
	/// world instead of values left by an earlier test.
	/// </summary>
	private static void ClearStats() {
		World.Start(0);
		EngineHost.Quit();
	}

	[Fact]
	public void ThreeGoalsAreKeptFollowThePlayAndTheGAndZKeysWork() {
		World.Start(0);
		// Three distinct IDs must be drawn, and a Restart must bring back the same three in slot
		// order. Slot 2's ID must also be readable under DailyGoalID2.
		int[] ids = Goals.Select(g => g.ID).ToArray();
		Assert.Equal(3, ids.Distinct().Count());
		World.Restart(0);
		Assert.Equal(ids, Goals.Select(g => g.ID));
		Assert.Equal(ids[2], PlayerPrefs.GetInt("DailyGoalID2"));

		LevelStats.EnemiesKilled = LevelStats.EnemiesKilledWithHandbag = LevelStats.EnemiesKilledWithHeadshots = 1000;
		LevelStats.BarrelsDestroyed = LevelStats.BullseyesDestroyed = LevelStats.Coins = LevelStats.RoundsShot = 1000;
		LevelStats.ArmorDepletedCounter = 1000;
		LevelStats.DistanceTravelled = LevelStats.GameTime = 1000;
		// Three frames are run because a goal reports completion only on the Update after its
		// counter reaches the target.
		World.Run(3 * World.Frame);
		foreach (IDailyGoal goal in Goals) Assert.True(goal.Completed || goal is DailyGoal_SurviveWithoutKills);
		World.Restart(0);
		foreach (IDailyGoal goal in Goals) Assert.True(goal.Completed || goal is DailyGoal_SurviveWithoutKills);

		// The G key marks every slot completed, the no-kill goal included.
		World.Key(KeyCode.G);
		Assert.All(Goals, goal => Assert.True(goal.Completed));

		World.Key(KeyCode.Z);
		// The callback runs before the new scene writes its keys, so it sees the slot keys that Z
		// removed.
		World.Restart(0, () => {
			Assert.False(PlayerPrefs.HasKey("DailyGoalID0"));
			Assert.False(PlayerPrefs.HasKey("DailyGoalsCompleted0"));
		});
		// Resetting the flag after the check keeps the clear from applying to later restarts.
		DeleteStatsYOLO.WillClearStats = false;
	}

	[Fact]
	public void SavedStatusIsAppliedAMissingIdRerollsAndOnlyCompletedSlotsAreRerolled() {
		World.Start(0);
		// Slot 0 is saved as completed (1), while slot 2 gets 5, a value the load rejects with an
		// "Invalid input!" log naming that key.
		Assert.Contains("Invalid input! DailyGoalsCompleted2", World.Log(() => World.Restart(0, () => {
			PlayerPrefs.SetInt("DailyGoalsCompleted0", 1);
			PlayerPrefs.SetInt("DailyGoalsCompleted2", 5);
		})));
		Assert.True(Goals[0].Completed);
		Assert.False(Goals[1].Completed);

		// Rerolling slot 1 while it is not completed must leave the very same goal object in
		// place.
		IDailyGoal second = Goals[1];
		DailyGoalManager.Instance.SetRandomGoal(1);
		Assert.Same(second, Goals[1]);
		// In each of 20 rounds, a completed slot 0 rerolls to an ID that differs from slots 1 and
		// 2. The new goal starts not completed, and its ID is saved at once.
		for (int i = 0; i < 20; i++) {
			int[] others = { Goals[1].ID, Goals[2].ID };
			Goals[0].Completed = true;
			DailyGoalManager.Instance.SetRandomGoal(0);
			Assert.DoesNotContain(Goals[0].ID, others);
			Assert.False(Goals[0].Completed);
			Assert.Equal(Goals[0].ID, PlayerPrefs.GetInt("DailyGoalID0"));
		}

		// Slot 0 gets the same saved value that kept it completed in the first restart, but with
		// slot 1's ID deleted the load writes a new DailyGoalID1. Slot 0's flag then comes back as
		// 0.
		World.Restart(0, () => {
			PlayerPrefs.SetInt("DailyGoalsCompleted0", 1);
			PlayerPrefs.DeleteKey("DailyGoalID1");
		});
		Assert.Equal(0, PlayerPrefs.GetInt("DailyGoalsCompleted0"));
		Assert.False(Goals[0].Completed);
		Assert.True(PlayerPrefs.HasKey("DailyGoalID1"));
	}

	[Fact]
	public void EachGoalCompletesOnTheUpdateAfterItsCounterReachesTheRankScaledTarget() {
		// Each row holds a goal built with argument 2, the target its Description must mention,
		// and a setter for the counter it watches.
		var table = new (IDailyGoal goal, int target, Action<int> set)[] {
			(new DailyGoal_Bullseye(2), 7, n => LevelStats.BullseyesDestroyed = n),
			(new DailyGoal_EnemyKills(2), 70, n => LevelStats.EnemiesKilled = n),
			(new DailyGoal_HandbagKills(2), 12, n => LevelStats.EnemiesKilledWithHandbag = n),
			(new DailyGoal_RoundsFired(2), 700, n => LevelStats.RoundsShot = n),
			(new DailyGoal_TimeSurvived(2), 240, n => LevelStats.GameTime = n),
			(new DailyGoal_DistanceTravelled(2), 500, n => LevelStats.DistanceTravelled = n),
			(new DailyGoal_Barrels(2), 12, n => LevelStats.BarrelsDestroyed = n),
			(new DailyGoal_Headshots(2), 12, n => LevelStats.EnemiesKilledWithHeadshots = n),
			(new DailyGoal_CollectCoins(2), 12, n => LevelStats.Coins = n),
			(new DailyGoal_ArmorDepleted(2), 5, n => LevelStats.ArmorDepletedCounter = n),
			(new DailyGoal_SurviveWithoutKills(2), 80, n => LevelStats.GameTime = n),
			(new DailyGoal_KillsInMinute(2), 22, n => LevelStats.EnemiesKilled = n),
		};
		foreach (var row in table) {
			ClearStats();
			Assert.Equal(200, row.goal.Reward);
			Assert.Contains(row.target.ToString(), row.goal.Description);
			// For example, with the Bullseye row, 6 stays incomplete over two Updates. At 7 the
			// first Update still reports false and the second reports true.
			row.set(row.target - 1);
			row.goal.Update();
			row.goal.Update();
			Assert.False(row.goal.Completed, row.goal.Description);
			row.set(row.target);
			row.goal.Update();
			Assert.False(row.goal.Completed, row.goal.Description);
			row.goal.Update();
			Assert.True(row.goal.Completed, row.goal.Description);
		}
	}

	[Fact]
	public void KillsInAMinuteCountOnlyTheKillsInsideTheMinute() {
		ClearStats();
		DailyGoal_KillsInMinute goal = new DailyGoal_KillsInMinute(0);
		// The 15 kills before the 61-second mark drop out of the window. At 62 seconds a total of
		// 30 counts 15 in the new minute, which is too few, while 35 counts 20, which is enough.
		LevelStats.EnemiesKilled = 15;
		goal.Update();
		LevelStats.GameTime = 61;
		goal.Update();
		LevelStats.EnemiesKilled = 30;
		LevelStats.GameTime = 62;
		goal.Update();
		goal.Update();
		Assert.False(goal.Completed);
		LevelStats.EnemiesKilled = 35;
		goal.Update();
		goal.Update();
		Assert.True(goal.Completed);
	}

	[Fact]
	public void SurvivingWithoutKillsRestartsAtAKill() {
		ClearStats();
		DailyGoal_SurviveWithoutKills goal = new DailyGoal_SurviveWithoutKills(0);
		// The kill at 50 seconds restarts the clock. At 100 seconds only 50 kill-free seconds have
		// passed, which is not enough, while 111 gives 61.
		LevelStats.GameTime = 50;
		goal.Update();
		LevelStats.EnemiesKilled = 1;
		goal.Update();
		LevelStats.GameTime = 100;
		goal.Update();
		goal.Update();
		Assert.False(goal.Completed);
		LevelStats.GameTime = 111;
		goal.Update();
		goal.Update();
		Assert.True(goal.Completed);
	}

	[Fact]
	public void ARetriedRoundCountsFromZero() {
		World.Start(0);
		World.Restart(0, () => { PlayerPrefs.SetInt("DailyGoalID0", 5); PlayerPrefs.SetInt("DailyGoalID1", 1); PlayerPrefs.SetInt("DailyGoalID2", 2); });
		World.Tap("PlayButton");
		World.Tap("Level1Button");
		World.Run(World.Frame);
		World.Quiet();
		LevelStats.DistanceTravelled = 200;
		PlayerHealth health = World.Find<PlayerHealth>("Player");
		// The first -101 empties the armor and the second kills, which ends the round in GameOver.
		health.AdjustCurrentHealth(-101);
		health.AdjustCurrentHealth(-101);
		Assert.Equal(GameState.GameOver, PlayerManager.State);
		World.Run(6f);
		World.Tap("RetryButton");
		World.Run(World.Frame);
		// The 200 travelled before death plus the 150 after the retry must not complete the goal,
		// because the retried round counts from zero.
		LevelStats.DistanceTravelled += 150;
		World.Run(3 * World.Frame);
		Assert.IsType<DailyGoal_DistanceTravelled>(Goals[0]);
		Assert.False(Goals[0].Completed);
	}
}
