/*
 * Daily goal for handbag kills in one game, copied from LevelStats.EnemiesKilledWithHandbag on
 * each Update until the target is met.
 */
using UnityEngine;

public class DailyGoal_HandbagKills : IDailyGoal {

	public int TargetAmount = 10;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Kill {0} Enemies With Handbag In One Game";

	private int id = 3;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_HandbagKills(int playerLevel)
	{
		// At level 0 the target stays 10. At level 5 it becomes 15, with a reward of 350.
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
			this.progress = LevelStats.EnemiesKilledWithHandbag;
		}
	}

	public void Reset()
	{
		// The manager calls Reset in Start only for goals that were not loaded as completed, so a
		// finished goal keeps its flag across sessions.
		this.progress = 0f;
		this.completed = false;
	}

	public void Show()
	{
	}
}
