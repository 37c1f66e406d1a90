/*
 * Daily goal for destroying barrels in one game. Update mirrors LevelStats.BarrelsDestroyed into
 * the raw progress, and once that reaches the target it clamps the value and sets completed.
 */
using UnityEngine;

public class DailyGoal_Barrels : IDailyGoal {

	public int TargetAmount = 10;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Blow Up {0} Barrels In One Game";

	private int id = 6;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_Barrels(int playerLevel)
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

	/// <summary>
	/// The getter returns a fraction of the target, while the setter stores a raw count. Assigning
	/// 1f therefore means one barrel: with a target of 12, reading it back gives 1/12.
	/// </summary>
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
			this.progress = LevelStats.BarrelsDestroyed;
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
