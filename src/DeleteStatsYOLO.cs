/*
 * Pressing Z wipes all PlayerPrefs and raises WillClearStats, which makes DailyGoalManager delete
 * its goals instead of re-saving them.
 */
using UnityEngine;

public class DeleteStatsYOLO : MonoBehaviour
{

	public static bool WillClearStats;

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			DeleteStatsYOLO.WillClearStats = true;
			Debug.Log("Stats cleared.. t: " + Time.time);
		}
	}

}
