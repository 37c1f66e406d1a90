/*
 * Drives the main-menu leaderboard through Unity's Social API. LocalSocialPlatform records sign-in
 * success and reported progress, MainMenu_Leaderboard reports scores and achievements, and
 * MainMenu_Leaderboard_Controller fills the GUIText rows "Row{n}Name" and "Row{n}Score" or a
 * LeaderboardError message. The small Score and Board classes let tests hand the view chosen
 * scores and a chosen local rank.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class LeaderboardTests {
	private class Score : IScore {
		public string userID { get; set; }
		public long value { get; set; }
		public DateTime date { get; set; }
		public string formattedValue { get; set; }
		public int rank { get; set; }
	}

	private class Board : ILeaderboard {
		public string id { get; set; }
		public TimeScope timeScope { get; set; }
		public IScore[] scores { get; set; }
		public IScore localUserScore { get; set; }
		/// <summary>
		/// Reports success at once, before LoadScores returns, so the view fills its rows within
		/// the same call.
		/// </summary>
		public void LoadScores(Action<bool> callback) { callback(true); }
	}

	[Fact]
	public void SignInReportsSavedProgressAndShowsTheBestScoreBoard() {
		World.Start(0);
		Assert.Equal("No scores found", World.Find<GUIText>("LeaderboardError").text);
		Assert.False(World.Find<GUIText>("Row1Name").enabled);
		Assert.Equal(0, LocalSocialPlatform.ProgressOf("grp.Shots_5"));

		// The reported score shows as the top row only after the 5.1-second wait.
		MainMenu_Leaderboard.ReportScore(1234, "grp.GG2_Best_Score");
		MainMenu_Leaderboard.ReportAchievement(55, "grp.Shots_2");
		Assert.Equal(55, LocalSocialPlatform.ProgressOf("grp.Shots_2"));
		World.Run(5.1f);
		Assert.Equal("Your Score", World.Find<GUIText>("Row1Name").text);
		Assert.Equal("1234", World.Find<GUIText>("Row1Score").text);
		Assert.True(World.Find<GUIText>("Row1Name").enabled);
		Assert.False(World.Find<GUIText>("LeaderboardError").enabled);

		// A value saved under an achievement ID is reported as progress when the next start signs
		// in.
		PlayerPrefs.SetInt("grp.Kills_2", 40);
		World.Restart(0);
		Assert.Equal("grp.GG2_Best_Score", MainMenu_Leaderboard_Controller.Instance.Leaderboard.id);
		Assert.Equal(40, LocalSocialPlatform.ProgressOf("grp.Kills_2"));
	}

	[Fact]
	public void TheRowsStayWithinTheLoadedScores() {
		World.Start(0);
		MainMenu_Leaderboard_Controller view = MainMenu_Leaderboard_Controller.Instance;
		// The pairs are {count, local rank}: 4 scores with the local user last, and 5 scores with
		// the local user second. Scores run 100, 99 and so on, so the local row shows 101 − rank:
		// "97" for rank 4 and "99" for rank 2.
		foreach (int[] countAndRank in new[] { new[] { 4, 4 }, new[] { 5, 2 } }) {
			Score[] scores = new Score[countAndRank[0]];
			for (int i = 0; i < scores.Length; i++) scores[i] = new Score { userID = "user" + i, value = 100 - i, rank = i + 1 };
			int rank = countAndRank[1];
			view.Leaderboard = new Board { scores = scores, localUserScore = scores[rank - 1] };
			view.PopulateLeaderboard();
			Assert.Equal("100", World.Find<GUIText>("Row1Score").text);
			Assert.Equal((101 - rank).ToString(), World.Find<GUIText>("Row" + rank + "Score").text);
		}
	}

	[Fact]
	public void AFailedSignInCreatesNothingAndASignedOutViewRetriesOnce() {
		World.Start(0);
		// Sign-in is made to fail and the platform's records are reset before restarting, so the
		// failure is logged, no leaderboard is created and the saved progress is not reported.
		LocalSocialPlatform.SignInWorks = false;
		LocalSocialPlatform.Reset();
		PlayerPrefs.SetInt("grp.Kills_1", 10);
		Assert.Contains("Failed to authenticate", World.Log(() => World.Restart(0)));
		MainMenu_Leaderboard_Controller view = MainMenu_Leaderboard_Controller.Instance;
		Assert.Null(view.Leaderboard);
		Assert.Null(LocalSocialPlatform.ProgressOf("grp.Kills_1"));

		view.Leaderboard = Social.CreateLeaderboard();
		view.Leaderboard.id = "grp.GG2_Best_Score";
		// A signed-out board shows the sign-in message. Two populate calls and 5.5 seconds must
		// log "Received 0 scores" exactly once.
		string log = World.Log(() => {
			view.PopulateLeaderboard();
			view.PopulateLeaderboard();
			World.Run(5.5f);
		});
		Assert.Equal("Log in Game Center to view scores", World.Find<GUIText>("LeaderboardError").text);
		Assert.Single(Regex.Matches(log, "Received 0 scores"));
	}

	[Fact]
	public void ARankPastTheLoadedScoresShowsNoScoresLoaded() {
		World.Start(0);
		MainMenu_Leaderboard_Controller view = MainMenu_Leaderboard_Controller.Instance;
		// A local rank of 3 lies past the single loaded score, so the view shows "No scores
		// loaded" and schedules Retry.
		view.Leaderboard = new Board { scores = new IScore[] { new Score { rank = 1 } }, localUserScore = new Score { rank = 3 } };
		view.PopulateLeaderboard();
		Assert.Equal("No scores loaded", World.Find<GUIText>("LeaderboardError").text);
		Assert.True(view.IsInvoking("Retry"));
	}
}
