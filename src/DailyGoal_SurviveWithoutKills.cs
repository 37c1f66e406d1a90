/*
 * Daily goal for surviving a stretch of game time without killing anything. Any change in
 * LevelStats.EnemiesKilled restarts the timer from that moment, and the goal completes once the
 * elapsed time reaches the target.
 */
using UnityEngine;

public class DailyGoal_SurviveWithoutKills : IDailyGoal {

	public int TargetAmount = 60;

	public int addAmountPerLevel = 10;

	public int addRewardPerLevel = 50;

	public string description = "Survive {0} Seconds without any kills";

	private int id = 11;

	private bool completed;

	private float progress;

	/// <summary>
	/// The baseline kill count and its time start at 0. Until the first kill, progress is therefore
	/// simply the game time.
	/// </summary>
	private int lastKills;

	private float lastKillTime;

	private int reward = 100;

	public DailyGoal_SurviveWithoutKills(int playerLevel)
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

	/// <summary>
	/// Progress is the game time since the last kill.
	/// </summary>
	public void Update()
	{
		if (this.progress >= this.TargetAmount)
		{
			this.progress = this.TargetAmount;
			this.completed = true;
		}
		else if (LevelStats.EnemiesKilled == this.lastKills)
		{
			// For example, with a target of 60, a kill at time 30 zeroes progress and records 30.
			// With no further kills, progress reaches 60 at time 90, and the next Update completes
			// the goal.
			this.progress = LevelStats.GameTime - this.lastKillTime;
		}
		else
		{
			this.progress = 0f;
			this.lastKills = LevelStats.EnemiesKilled;
			this.lastKillTime = LevelStats.GameTime;
		}
	}

	public void Reset()
	{
		// Only progress and completion are cleared here; the kill baseline and its time carry
		// over.
		this.progress = 0f;
		this.completed = false;
	}


	public void Show()
	{
	}
}
