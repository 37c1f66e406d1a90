/*
 * Daily goal for headshots in one game. Update copies LevelStats.EnemiesKilledWithHeadshots and
 * marks the goal completed once the count reaches the target.
 */
using UnityEngine;

public class DailyGoal_Headshots : IDailyGoal {

	public int TargetAmount = 10;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Get {0} Headshots In One Game";

	private int id = 7;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_Headshots(int playerLevel)
	{
		// At level 2 the target is 10 + 2 = 12 and the reward 200.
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
			// With a target of 10 and 3 headshots, this returns 0.3.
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
			this.progress = LevelStats.EnemiesKilledWithHeadshots;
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
