/*
 * Daily goal for coins collected in one game. Update copies LevelStats.Coins until it meets the
 * target, then marks the goal completed.
 */
using UnityEngine;

public class DailyGoal_CollectCoins : IDailyGoal {

	public int TargetAmount = 10;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Collect {0} Coins In One Game";

	private int id = 8;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_CollectCoins(int playerLevel)
	{
		// At level 4 the target is 10 + 4 = 14 and the reward is 100 + 200 = 300.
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
			// The float progress is divided by the int target in floating point, so 7 coins
			// against 14 reads 0.5 and not 0.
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
			this.progress = LevelStats.Coins;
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
