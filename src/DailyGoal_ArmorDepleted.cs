/*
 * Daily goal met by having the armor depleted a set number of times in a round. Update copies
 * LevelStats.ArmorDepletedCounter into the raw progress until it reaches the target, then clamps
 * it and marks the goal completed.
 */
using UnityEngine;

public class DailyGoal_ArmorDepleted : IDailyGoal {

	public int TargetAmount = 3;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Get your armor destroyed {0} times in 1 round";

	private int id = 9;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_ArmorDepleted(int playerLevel)
	{
		// Target and reward grow linearly with player level. At level 2 the target is 3 + 1*2 = 5,
		// the reward is 100 + 50*2 = 200, and the description shows 5.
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
			this.progress = LevelStats.ArmorDepletedCounter;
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
