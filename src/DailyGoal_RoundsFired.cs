/*
 * Daily goal for rounds fired in one game. Update copies LevelStats.RoundsShot until it meets the
 * target, then clamps the value and marks the goal completed.
 */
using UnityEngine;

public class DailyGoal_RoundsFired : IDailyGoal {

	public int TargetAmount = 500;

	public int addAmountPerLevel = 100;

	public int addRewardPerLevel = 50;

	public string description = "Fire {0} Rounds In One Game";

	private int id = 2;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_RoundsFired(int playerLevel)
	{
		// Each level adds 100 rounds, so at level 5 the target is 500 + 500 = 1000 and the reward
		// 350.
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
			// With a target of 1000, 250 rounds fired reads 0.25.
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
			this.progress = LevelStats.RoundsShot;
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
