/*
 * Keeps three active daily goals drawn from a pool of twelve goal objects, whose targets scale
 * with the player's saved rank. For each slot it stores the chosen ID and a 0/1 completion flag in
 * PlayerPrefs. Awake loads the IDs before the flags because the flags are applied to the goal
 * objects that LoadGoals has just placed in the slots. Start resets unfinished goals and Update
 * ticks every goal during play. Flags are written back on pause and destroy unless a stats wipe is
 * pending, in which case the goals are deleted instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("-.- SCRIPTS -.-/DailyGoal/DailyGoalManager")]
public class DailyGoalManager : MonoBehaviour
{

	public static DailyGoalManager Instance;

	public IDailyGoal[] Goals;

	public bool ShowGoalsOnStartup { get; set; }

	private List<IDailyGoal> AllGoals;

	private PlayerManager _playerManager;

	private bool Done;

	private int _playerRank;

	private void Awake()
	{
		DailyGoalManager.Instance = this;
		// Needs an object tagged Player that carries a PlayerManager. Its rank goes into every
		// goal constructor, so a rank change only affects goals built after this point.
		this._playerManager = GameObject.FindWithTag("Player").GetComponent<PlayerManager>();
		this._playerRank = this._playerManager.LoadPlayerRank();
		this.Goals = new IDailyGoal[3];
		this.LoadGoals();
		this.LoadGoalStatus();
	}

	private void Start()
	{
		foreach (IDailyGoal item in this.Goals)
		{
			if (!item.Completed)
			{
				item.Reset();
			}
		}
	}

	private void OnDestroy()
	{
		if (DeleteStatsYOLO.WillClearStats)
		{
			this.DeleteGoals();
		}
		else
		{
			this.SaveGoalStatus();
		}
	}

	// The app may be killed in the background without being destroyed.
	private void OnApplicationPause(bool paused)
	{
		if (paused && !DeleteStatsYOLO.WillClearStats)
		{
			this.SaveGoalStatus();
		}
	}

	private void Update()
	{
		if (PlayerManager.State == GameState.Play)
		{
			if (Input.GetKeyUp(KeyCode.G))
			{
				// Done is never cleared here. After one release of G during play, every later
				// Update forces all three goals to completion.
				this.Done = true;
			}
			if (this.Done)
			{
				foreach (IDailyGoal dailyGoal in this.Goals)
				{
					dailyGoal.Progress = 1f;
					dailyGoal.Update();
					dailyGoal.Completed = true;
				}
			}
			foreach (IDailyGoal dailyGoal in this.Goals)
			{
				dailyGoal.Update();
			}
		}
	}

	private void AddAllGoals()
	{
		this.AllGoals = new List<IDailyGoal>();
		this.AllGoals.Add(new DailyGoal_Bullseye(this._playerRank));
		this.AllGoals.Add(new DailyGoal_EnemyKills(this._playerRank));
		this.AllGoals.Add(new DailyGoal_HandbagKills(this._playerRank));
		this.AllGoals.Add(new DailyGoal_RoundsFired(this._playerRank));
		this.AllGoals.Add(new DailyGoal_TimeSurvived(this._playerRank));
		this.AllGoals.Add(new DailyGoal_DistanceTravelled(this._playerRank));
		this.AllGoals.Add(new DailyGoal_Barrels(this._playerRank));
		this.AllGoals.Add(new DailyGoal_Headshots(this._playerRank));
		this.AllGoals.Add(new DailyGoal_CollectCoins(this._playerRank));
		this.AllGoals.Add(new DailyGoal_ArmorDepleted(this._playerRank));
		this.AllGoals.Add(new DailyGoal_SurviveWithoutKills(this._playerRank));
		this.AllGoals.Add(new DailyGoal_KillsInMinute(this._playerRank));
	}

	private void SetRandomGoals()
	{
		this.AddAllGoals();
		for (int i = 0; i < this.Goals.Length; i++)
		{
			// Removing the picked entry draws without replacement, so the three slots always hold
			// distinct goals, and each fresh pick is saved as not completed.
			int index = UnityEngine.Random.Range(0, this.AllGoals.Count);
			this.Goals[i] = this.AllGoals[index];
			this.AllGoals.RemoveAt(index);
			PlayerPrefs.SetInt("DailyGoalID" + i.ToString(), this.Goals[i].ID);
			PlayerPrefs.SetInt("DailyGoalsCompleted" + i.ToString(), 0);
		}
		this.AllGoals.Clear();
		PlayerPrefs.Save();
	}

	public void SetRandomGoal(int goalID)
	{
		this.AddAllGoals();
		foreach (IDailyGoal current in this.Goals)
		{
			// Every goal already in a slot, including the one being replaced, is taken out of the
			// pool, so the replacement differs from all three current goals.
			IDailyGoal dailyGoal = this.AllGoals.Find((IDailyGoal e) => e.ID == current.ID);
			if (dailyGoal != null)
			{
				Debug.Log("removing goalID: " + dailyGoal.ID + "; all goals count: " + this.AllGoals.Count + "; t: " + Time.time);
				this.AllGoals.Remove(dailyGoal);
			}
		}
		// Only a completed slot is re-rolled, and goalID must be 0 to 2.
		if (this.Goals[goalID].Completed)
		{
			int index = UnityEngine.Random.Range(0, this.AllGoals.Count);
			this.Goals[goalID] = this.AllGoals[index];
			this.AllGoals.RemoveAt(index);
			PlayerPrefs.SetInt("DailyGoalID" + goalID.ToString(), this.Goals[goalID].ID);
			PlayerPrefs.SetInt("DailyGoalsCompleted" + goalID.ToString(), 0);
		}
		this.AllGoals.Clear();
		PlayerPrefs.Save();
	}

	private void LoadGoals()
	{
		int[] savedIDs = new int[this.Goals.Length];
		for (int i = 0; i < savedIDs.Length; i++)
		{
			// A single missing ID key causes the whole set to be re-rolled, not just that slot.
			if (PlayerPrefs.HasKey("DailyGoalID" + i.ToString()))
			{
				savedIDs[i] = PlayerPrefs.GetInt("DailyGoalID" + i.ToString());
			}
			else
			{
				this.SetRandomGoals();
				return;
			}
		}
		// Fresh goal objects are built and matched by ID, so loaded goals start with zero progress
		// and the targets of the current rank.
		this.AddAllGoals();
		for (int j = 0; j < this.Goals.Length; j++)
		{
			foreach (IDailyGoal dailyGoal in this.AllGoals)
			{
				if (dailyGoal.ID == savedIDs[j])
				{
					this.Goals[j] = dailyGoal;
				}
			}
		}
	}

	public void SaveGoalStatus()
	{
		for (int i = 0; i < this.Goals.Length; i++)
		{
			if (this.Goals[i].Completed)
			{
				PlayerPrefs.SetInt("DailyGoalsCompleted" + i.ToString(), 1);
			}
			else
			{
				PlayerPrefs.SetInt("DailyGoalsCompleted" + i.ToString(), 0);
			}
		}
		PlayerPrefs.Save();
	}

	public void LoadGoalStatus()
	{
		for (int i = 0; i < this.Goals.Length; i++)
		{
			// GetInt returns 0 for a missing key, so an unsaved slot loads as not completed. Any
			// value other than 0 or 1 is logged and leaves the goal unchanged.
			int savedStatus = PlayerPrefs.GetInt("DailyGoalsCompleted" + i.ToString());
			if (savedStatus == 0)
			{
				this.Goals[i].Completed = false;
				this.Goals[i].Progress = 0f;
			}
			else if (savedStatus == 1)
			{
				this.Goals[i].Completed = true;
				this.Goals[i].Progress = 1f;
			}
			else
			{
				Debug.Log("Invalid input! DailyGoalsCompleted" + i.ToString());
			}
		}
	}

	public void ResetGoalStatus()
	{
		Debug.Log("Reseting goal status..");
		for (int i = 0; i < this.Goals.Length; i++)
		{
			PlayerPrefs.SetInt("DailyGoalsCompleted" + i.ToString(), 0);
		}
		PlayerPrefs.Save();
	}

	public void DeleteGoals()
	{
		for (int i = 0; i < this.Goals.Length; i++)
		{
			this.Goals[i].Progress = 0f;
			// Progress is zeroed in every slot, but keys are changed only where an ID was saved.
			// With the ID keys gone, the next LoadGoals re-rolls every goal.
			if (PlayerPrefs.HasKey("DailyGoalID" + i.ToString()))
			{
				PlayerPrefs.DeleteKey("DailyGoalID" + i.ToString());
				PlayerPrefs.SetInt("DailyGoalsCompleted" + i.ToString(), 0);
			}
		}
		PlayerPrefs.Save();
	}

}
