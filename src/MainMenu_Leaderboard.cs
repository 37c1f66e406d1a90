/*
 * Signs the local user in through Unity's Social API at start. On success it loads today's
 * best-score leaderboard and passes it to MainMenu_Leaderboard_Controller for display, then
 * creates the achievement objects and has Social_Achievements load and report progress. The static
 * helpers report a score or achievement progress and only log the outcome. LoadLeaderboardScores
 * repeats the load-and-display step for a given leaderboard, and the controller's retry calls it
 * through Instance.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenu_Leaderboard : MonoBehaviour {

	public static MainMenu_Leaderboard Instance;
	
	private void Awake () {
		Instance = this;
	}
	

	private void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	private void ProcessAuthentication(bool success){
		// A failed sign-in is only logged; nothing here tries again.
		if(success){
			Debug.Log("Authenticated, checking leaderboard");
			CreateTestLeaderboards();
			CreateAchievements();
		}else{
			Debug.Log("Failed to authenticate");
		}
	}
	
	private void ProcessLoadedLeaderboard(IScore[] scores){
		if(scores.Length == 0){
			Debug.Log("Error: no scores found");
		}else{
			Debug.Log("Got " + scores.Length + " scores");
		}
	}
	
	public static void ReportScore(long score, string leaderboardID){
		// The callback only logs whether the report went through; the caller gets no result.
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score, leaderboardID, success => {
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}
	
	public static void ReportAchievement(long percent, string achievementID) {
		// The long percent is widened to the double progress value that Social.ReportProgress
		// takes.
		Social.ReportProgress(achievementID, percent, result => {
			if (result) {
                Debug.Log("Successfully reported progress");
			}
            else {
            	Debug.Log("Failed to report progress");
			}	
		});
	}
	
	private void CreateTestLeaderboards() {
		ILeaderboard ScoreLeaderboard = Social.CreateLeaderboard();
        ScoreLeaderboard.id = "grp.GG2_Best_Score";
		ScoreLeaderboard.timeScope = TimeScope.Today;
		
		// The result flag is not checked: the controller receives the leaderboard either way and
		// decides from its scores and local rank what to show.
		ScoreLeaderboard.LoadScores((bool result) => {
			Debug.Log("Received " + ScoreLeaderboard.scores.Length + " scores in CreateTestLeaderboards()");
			foreach(IScore score in ScoreLeaderboard.scores) {
				Debug.Log(score);
			}
			MainMenu_Leaderboard_Controller.Instance.Leaderboard = ScoreLeaderboard;
			MainMenu_Leaderboard_Controller.Instance.PopulateLeaderboard();
		});

		// Level scores
		ILeaderboard SurvivalLeaderboard = Social.CreateLeaderboard();
		SurvivalLeaderboard.id = "grp.Survival_Score";
		
		ILeaderboard DonutLeaderboard = Social.CreateLeaderboard();
		DonutLeaderboard.id = "grp.Donut_Score";
		
		ILeaderboard StatuesLeaderboard = Social.CreateLeaderboard();
		StatuesLeaderboard.id = "grp.Statues_Score";
		
		// Extra leaderboards
		ILeaderboard KillsLeaderboard = Social.CreateLeaderboard();
		KillsLeaderboard.id = "grp.Total_Kills";
		
		ILeaderboard ShotsLeaderboard = Social.CreateLeaderboard();
		ShotsLeaderboard.id = "grp.Total_Shots";
	}

	private void CreateAchievements() {
		// Level 1
			IAchievement Kills_1 = Social.CreateAchievement();
			Kills_1.id = "grp.Kills_1";
		
		// Level 2
			IAchievement Kills_2 = Social.CreateAchievement();
			Kills_2.id = "grp.Kills_2";
			
		// Level 3
			IAchievement Kills_3 = Social.CreateAchievement();
			Kills_3.id = "grp.Kills_3";
			
		// Level 4
			IAchievement Kills_4 = Social.CreateAchievement();
			Kills_4.id = "grp.Kills_4";
			
		// Level 5
			IAchievement Kills_5 = Social.CreateAchievement();
			Kills_5.id = "grp.Kills_5";

		// Shots
			IAchievement Shots_1 = Social.CreateAchievement();
			Shots_1.id = "grp.Shots_1";
			
			IAchievement Shots_2 = Social.CreateAchievement();
			Shots_2.id = "grp.Shots_2";
			
			IAchievement Shots_3 = Social.CreateAchievement();
			Shots_3.id = "grp.Shots_3";
			
			IAchievement Shots_4 = Social.CreateAchievement();
			Shots_4.id = "grp.Shots_4";
			
			IAchievement Shots_5 = Social.CreateAchievement();
			Shots_5.id = "grp.Shots_5";
		
		// Runs after the achievement objects are set up, and only after authentication has
		// succeeded.
		Social_Achievements.LoadAchievementStatus();
		Social_Achievements.ReportProgress();
	}
	
	public void LoadLeaderboardScores(ILeaderboard leaderboard) {
		// Uses the same callback as the first load, so every retry ends in another
		// PopulateLeaderboard call.
		leaderboard.LoadScores((bool result) => {
			Debug.Log("Received " + leaderboard.scores.Length + " scores in CreateTestLeaderboards()");
			foreach(IScore score in leaderboard.scores) {
				Debug.Log(score);
			}
			MainMenu_Leaderboard_Controller.Instance.Leaderboard = leaderboard;
			MainMenu_Leaderboard_Controller.Instance.PopulateLeaderboard();
		});
	}
}
