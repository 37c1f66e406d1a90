/*
 * Daily goal for surviving a length of game time. Update copies LevelStats.GameTime as the raw
 * progress and completes the goal once that reaches the target.
 */
using UnityEngine;

public class DailyGoal_TimeSurvived : IDailyGoal {

	public float TargetAmount = 180f;

	public float addAmountPerLevel = 30f;

	public int addRewardPerLevel = 50;

	public string description = "Survive For {0} Seconds In One Game";

	private int id;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_TimeSurvived(int playerLevel)
	{
		// Target and step are floats. At level 2 the target is 180 + 60 = 240 seconds and the
		// reward 100 + 100 = 200.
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
			// With a target of 240 seconds, 120 seconds survived reads 0.5.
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
			this.progress = LevelStats.GameTime;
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
