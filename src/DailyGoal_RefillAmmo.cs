/*
 * Daily goal tied to refilling ammo from empty. While LevelStats.AmmoDepleted is false, the raw
 * progress is held at 0. Otherwise it copies LevelStats.AmmoRefillProgress, and the goal completes
 * once that value reaches the target.
 */
using UnityEngine;

public class DailyGoal_RefillAmmo : IDailyGoal {

	/// <summary>
	/// The target is a float, so the float Progress divides by it directly. At level 1 it becomes 1
	/// + 1 = 2, the description shows 2, and the reward is 150.
	/// </summary>
	public float TargetAmount = 1f;

	public int addAmountPerLevel = 1;

	public int addRewardPerLevel = 50;

	public string description = "Refill ammo from 0 to 100% {0} times";

	private int id = 10;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_RefillAmmo(int playerLevel)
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
		else if (!LevelStats.AmmoDepleted)
		{
			// Clearing progress here means any count so far is dropped as soon as ammo is no
			// longer flagged as depleted.
			this.progress = 0f;
		}
		else
		{
			this.progress = LevelStats.AmmoRefillProgress;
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
