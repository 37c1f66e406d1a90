/*
 * Daily goal for distance covered in one game. Update copies LevelStats.DistanceTravelled until
 * the target is met, then clamps the value and marks the goal completed.
 */
using UnityEngine;

public class DailyGoal_DistanceTravelled : IDailyGoal {

	public int TargetAmount = 300;

	public int addAmountPerLevel = 100;

	public int addRewardPerLevel = 50;

	public string description = "Travel {0} Meters In One Game";

	private int id = 5;

	private bool completed;

	private float progress;

	private int reward = 100;

	public DailyGoal_DistanceTravelled(int playerLevel)
	{
		// Each level adds 100 meters, so level 3 asks for 300 + 300 = 600 meters and pays 100 +
		// 150 = 250.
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
			// Returns the share of the target covered. For example, 150 meters against 600 reads
			// 0.25.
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
			// Completion lags one Update behind the distance reaching the target.
			this.progress = LevelStats.DistanceTravelled;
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
