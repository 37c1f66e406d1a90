/*
 * Daily goal for a burst of kills inside a 60-second window of game time. Update compares
 * LevelStats.EnemiesKilled with a baseline and counts kills since the window opened. When the
 * window runs out, it clears the count and moves the baseline up.
 */
using UnityEngine;

public class DailyGoal_KillsInMinute : IDailyGoal {

	public int TargetAmount = 20;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Get {0} kills in 1 minute";

	private int id = 12;

	private bool completed;

	private float progress;

	private int lastKills;

	/// <summary>
	/// Holds the game time of the latest kill and also acts as a flag: 0 means no window is open.
	/// </summary>
	private float timeSinceLastKill;

	private float firstKillTime;

	private int reward = 100;

	public DailyGoal_KillsInMinute(int playerLevel)
	{
		this.TargetAmount += this.addAmountPerLevel * playerLevel;
		this.reward += this.addRewardPerLevel * playerLevel;
		this.description = string.Format(this.description, this.TargetAmount);
	}

	public bool Completed
	{
		get
		{
			return this.completed;
		}
		set
		{
			this.completed = value;
		}
	}

	public float Progress
	{
		get
		{
			return this.progress / this.TargetAmount;
		}
		set
		{
			this.progress = value;
		}
	}

	public string Description
	{
		get
		{
			return this.description;
		}
	}

	public int ID
	{
		get
		{
			return this.id;
		}
	}

	public int Reward
	{
		get
		{
			return this.reward;
		}
	}

	public void Update()
	{
		if (this.progress >= this.TargetAmount)
		{
			this.progress = this.TargetAmount;
			this.completed = true;
		}
		else
		{
			if (LevelStats.EnemiesKilled != this.lastKills)
			{
				// The first kill after a reset opens the window at the current game time.
				if (this.timeSinceLastKill == 0f)
				{
					this.firstKillTime = LevelStats.GameTime;
				}
				this.progress = LevelStats.EnemiesKilled - this.lastKills;
				this.timeSinceLastKill = LevelStats.GameTime;
			}
			// For example, with a target of 20, baseline 0 and a first kill at time 10, the goal
			// needs 20 kills counted by time 70. Past that point the count drops to 0, the
			// baseline jumps to the current kills, and the next kill opens a new window.
			if (LevelStats.GameTime - this.firstKillTime > 60f)
			{
				this.timeSinceLastKill = 0f;
				this.progress = 0f;
				this.lastKills = LevelStats.EnemiesKilled;
			}
		}
	}

	public void Reset()
	{
		this.progress = 0f;
		this.completed = false;
	}


	public void Show()
	{
	}
}
