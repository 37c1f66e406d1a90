using UnityEngine;

/// <summary>
/// The saved progress of the achievements that MainMenu_Leaderboard creates.
/// </summary>
public class Social_Achievements {
	public static readonly string[] AchievementIDs = {
		"grp.Kills_1", "grp.Kills_2", "grp.Kills_3", "grp.Kills_4", "grp.Kills_5",
		"grp.Shots_1", "grp.Shots_2", "grp.Shots_3", "grp.Shots_4", "grp.Shots_5",
	};
	
	private static long[] percents = new long[AchievementIDs.Length];
	
	// The percent of each achievement is saved under its ID.
	public static void LoadAchievementStatus () {
		for (int i = 0; i < AchievementIDs.Length; i++) {
			percents[i] = PlayerPrefs.GetInt(AchievementIDs[i]);
		}
	}
	
	public static void ReportProgress () {
		for (int i = 0; i < AchievementIDs.Length; i++) {
			MainMenu_Leaderboard.ReportAchievement(percents[i], AchievementIDs[i]);
		}
	}
}
