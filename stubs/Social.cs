// Stand-in for the engine's Social API and its sign-in service (not the engine's or the service's
// code): a local platform kept in memory, where one local user signs in and the reported scores and
// achievement progress are kept for the run. LocalSocialPlatform is the host's and the tests' side.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public enum TimeScope { Today, Week, AllTime }

	public interface IUserProfile {
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore {
		string userID { get; }
		long value { get; }
		DateTime date { get; }
		string formattedValue { get; }
		int rank { get; }
	}

	public interface ILeaderboard {
		string id { get; set; }
		TimeScope timeScope { get; set; }
		void LoadScores(Action<bool> callback);
		IScore[] scores { get; }
		IScore localUserScore { get; }
	}

	public interface IAchievement {
		string id { get; set; }
	}
}

namespace UnityEngine {
	public static class Social {
		public static ILocalUser localUser { get { return LocalSocialPlatform.user; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			bool signedIn = localUser.authenticated;
			// Each report overwrites the user's stored score, even with a lower one, and the
			// callback runs before the call returns; leaderboard services such as Google Play
			// Games and Game Center keep a player's best score.
			if (signedIn) LocalSocialPlatform.Board(board)[localUser.id] = new LocalSocialPlatform.Score(localUser.id, score, DateTime.Now, 0);
			callback(signedIn);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			bool signedIn = localUser.authenticated;
			if (signedIn) LocalSocialPlatform.progress[achievementID] = progress;
			callback(signedIn);
		}

		public static ILeaderboard CreateLeaderboard() { return new LocalSocialPlatform.Leaderboard(); }

		public static IAchievement CreateAchievement() { return new LocalSocialPlatform.Achievement(); }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
			// Any other id gets a profile made here whose name is the id itself, where a real
			// platform would look the player up.
			callback(userIDs.Select(id => id == localUser.id ? localUser : new LocalSocialPlatform.User(id, id)).ToArray());
		}
	}

	public static class LocalSocialPlatform {
		internal class User : ILocalUser {
			public User(string id, string userName) { this.id = id; this.userName = userName; image = new Texture2D(id + "_avatar"); }
			public string id { get; private set; }
			public string userName { get; private set; }
			public Texture2D image { get; private set; }
			public bool authenticated { get; internal set; }
			public void Authenticate(Action<bool> callback) {
				authenticated = SignInWorks;
				callback(authenticated);
			}
		}

		internal class Score : IScore {
			public Score(string userID, long value, DateTime date, int rank) { this.userID = userID; this.value = value; this.date = date; this.rank = rank; }
			public string userID { get; private set; }
			public long value { get; private set; }
			public DateTime date { get; private set; }
			public int rank { get; private set; }
			public string formattedValue { get { return value.ToString("n0"); } }
			public override string ToString() { return "Rank: '" + rank + "' Value: '" + value + "' User: '" + userID + "'"; }
		}

		internal class Leaderboard : ILeaderboard {
			public string id { get; set; }
			public TimeScope timeScope { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public IScore localUserScore { get; private set; }

			/// <summary>The stored scores of the board, best first, ranked from 1; rank -1 where the user has none.</summary>
			public void LoadScores(Action<bool> callback) {
				bool signedIn = user.authenticated;
				DateTime since = timeScope == TimeScope.Today ? DateTime.Today : timeScope == TimeScope.Week ? DateTime.Today.AddDays(-7) : DateTime.MinValue;
				List<Score> stored = signedIn ? Board(id).Values.Where(s => s.date >= since).OrderByDescending(s => s.value).ToList() : new List<Score>();
				scores = stored.Select((s, i) => (IScore)new Score(s.userID, s.value, s.date, i + 1)).ToArray();
				localUserScore = scores.FirstOrDefault(s => s.userID == user.id) ?? new Score(user.id, 0, DateTime.Now, -1);
				callback(signedIn);
			}
		}

		internal class Achievement : IAchievement {
			public string id { get; set; }
		}

		internal static readonly User user = new User("local_player", "Local Player");
		internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		private static readonly Dictionary<string, Dictionary<string, Score>> boards = new Dictionary<string, Dictionary<string, Score>>();

		/// <summary>Whether the next sign-in succeeds.</summary>
		public static bool SignInWorks = true;

		internal static Dictionary<string, Score> Board(string id) {
			if (!boards.ContainsKey(id)) boards[id] = new Dictionary<string, Score>();
			return boards[id];
		}

		/// <summary>The progress last reported for an achievement, or null.</summary>
		public static double? ProgressOf(string achievementID) {
			double value;
			return progress.TryGetValue(achievementID, out value) ? value : (double?)null;
		}

		/// <summary>Signs the user out and forgets every score and progress.</summary>
		public static void Reset() {
			user.authenticated = false;
			progress.Clear();
			boards.Clear();
		}
	}
}
