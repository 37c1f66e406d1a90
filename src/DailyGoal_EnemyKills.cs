/*
 * Daily goal for total enemy kills in one game. Update mirrors LevelStats.EnemiesKilled, the same
 * counter the taunt manager's quiet check reads.
 */
using UnityEngine;

public class DailyGoal_EnemyKills : IDailyGoal {

	public int TargetAmount = 50;

	public int addAmountPerLevel = 10;

	public int addRewardPerLevel = 50;

	public string description = "Kill {0} Enemies In One Game";

	private int id = 1;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_EnemyKills(int playerLevel)
	{
		// Ten kills are added per level, so at level 1 the target is 60 and the reward 150.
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
		// The goal only becomes completed on an Update after the counter has reached the target,
		// because this check reads the value stored on the earlier call.
		if (this.progress >= this.TargetAmount)
		{
			this.progress = this.TargetAmount;
			this.completed = true;
		}
		else
		{
			this.progress = LevelStats.EnemiesKilled;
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
