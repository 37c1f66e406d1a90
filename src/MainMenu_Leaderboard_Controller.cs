/*
 * Shows up to five rows of a loaded leaderboard around the local user's rank, and fills in names
 * and avatars once Social.LoadUsers answers. If the user is not signed in, the local rank lies
 * past the loaded scores, or there is no local score, it shows an error and schedules Retry in 5
 * seconds. Retry reloads through MainMenu_Leaderboard, which calls PopulateLeaderboard again, and
 * this repeats until a valid state is reached.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenu_Leaderboard_Controller : MonoBehaviour {

	public static MainMenu_Leaderboard_Controller Instance;
	
	public GUITexture[] PlayerIcons;
	public GUIText[] PlayerNames;
	public GUIText[] PlayerScores;
	
	public GUIText ErrorText;
	public GUITexture ErrorBackground;
	
	public Color PlayerNameColor = Color.white;

	public ILeaderboard Leaderboard;
	
	IScore[] LocalScores;
	
	string[] UserIDs;
	
	private void Awake () {
		Instance = this;
		ErrorText.enabled = false;
		ErrorBackground.enabled = false;
	}
	
	public void PopulateLeaderboard () {
		if (!Social.localUser.authenticated) {
			Debug.Log("Log in or GTFO bro..");
			ErrorText.enabled = true;
			ErrorBackground.enabled = true;
			ErrorText.text = "Log in Game Center to view scores";
			// IsInvoking keeps repeated failures from stacking several pending retries.
			if (!IsInvoking("Retry")) Invoke("Retry", 5f);
			return;
		}
		
		// The rows below index scores by rank minus 1, so a rank past the loaded scores would read
		// beyond the array.
		if(Leaderboard.localUserScore.rank > Leaderboard.scores.Length) {
			Debug.Log("Local user rank: " + Leaderboard.localUserScore.rank + "; Scores length: " + Leaderboard.scores.Length + "; GET OFF MY PROPERTY hax0r!");
			ErrorText.enabled = true;
			ErrorBackground.enabled = true;
			ErrorText.text = "No scores loaded";
			if (!IsInvoking("Retry")) Invoke("Retry", 5f);
			return;
		}
		
		if(Leaderboard.localUserScore.rank == -1) {
			Debug.Log("No score for dis loser");
			DisableGUIElements();
			ErrorText.enabled = true;
			ErrorBackground.enabled = true;
			ErrorText.text = "No scores found";
			if (!IsInvoking("Retry")) Invoke("Retry", 5f);
			return;
		}
		
		if(Leaderboard.scores.Length > 0) {
			Debug.Log("Got " + Leaderboard.scores.Length + " scores in PopulateLeaderboard()");
			ErrorText.enabled = false;
			ErrorBackground.enabled = false;
			string data = "Leaderboard:\n";
			foreach (IScore score in Leaderboard.scores) {
				data += "\t" + score.userID + " [" + score.rank + "] " + score.formattedValue + " " + score.date + "\n";
			}
			Debug.Log("Local user rank: " + Leaderboard.localUserScore.rank + "; Local user score: " + Leaderboard.localUserScore.value);
			Debug.Log(data);
			
			int scoresCount = 5;
			if (Leaderboard.scores.Length < 5) scoresCount = Leaderboard.scores.Length;
			LocalScores = new IScore[scoresCount];
			UserIDs = new string[LocalScores.Length];
			
			// Determine relative pos of local user
			int localUserRelativePos = 0;
			// This is the offset from the local rank to the first row: -2 centres the user, and -3
			// or -4 shifts the window up near the end. Rank 7 of 20 gives -2, rows 5 to 9; rank 20
			// of 20 gives -4, rows 16 to 20; rank 2 of 3 starts at 0 and the clamp turns it into
			// -1, rows 1 to 3.
			if (Leaderboard.localUserScore.rank >= 3) localUserRelativePos = -2;
			if (Leaderboard.scores.Length >= 5) {
				if (Leaderboard.localUserScore.rank >= Leaderboard.scores.Length) localUserRelativePos = -4;
				else if (Leaderboard.localUserScore.rank == Leaderboard.scores.Length - 1) localUserRelativePos = -3;
			}
			// The rows stay within the loaded scores.
			localUserRelativePos = Mathf.Clamp(localUserRelativePos, 1 - Leaderboard.localUserScore.rank, Leaderboard.scores.Length - LocalScores.Length + 1 - Leaderboard.localUserScore.rank);
			
			Debug.Log("LocalScores.Length: " + LocalScores.Length + "; localUserRelativePos: " + (Leaderboard.localUserScore.rank + localUserRelativePos));
			for (int i = 0; i < LocalScores.Length; i++) {
				// Treats scores[r - 1] as rank r; the offset grows by one per row, so consecutive
				// ranks are shown.
				LocalScores[i] = Leaderboard.scores[Leaderboard.localUserScore.rank + localUserRelativePos - 1];
				PlayerIcons[i].enabled = PlayerNames[i].enabled = PlayerScores[i].enabled = true;
				PlayerScores[i].text = LocalScores[i].value.ToString();
				// A reference comparison with localUserScore picks out the local user's row for
				// PlayerNameColor.
				if (Leaderboard.localUserScore == LocalScores[i]) {
					PlayerScores[i].material.color = PlayerNameColor;
				}
				UserIDs[i] = LocalScores[i].userID;
				localUserRelativePos += 1;
			}
			
			foreach (string user in UserIDs) {
				Debug.Log("User: " + user + " t: " + Time.time);
			}
			Social.LoadUsers(UserIDs, users => {
				if (users.Length > 0) {
					// Users are matched to rows by position and bounded by both array lengths.
					for (int i = 0; i < UserIDs.Length && i < users.Length; i++) {
						if (users[i].image != null) {
							PlayerIcons[i].texture = users[i].image;
						}
						if (users[i].userName != null) {
							PlayerNames[i].text = users[i].userName;
						}
						if (users[i].id == Social.localUser.id) {
							PlayerNames[i].text = "Your Score";
							PlayerNames[i].material.color = PlayerNameColor;
						}
					}
				} else {
					Debug.Log("No users found");
				}
			});
		} else {
			Debug.Log("No scores loaded");
		}
	}
	
	private void DisableGUIElements () {
		foreach (GUITexture icon in PlayerIcons) {
			icon.enabled = false;
		}
		foreach (GUIText playerName in PlayerNames) {
			playerName.enabled = false;
		}
		foreach (GUIText playerScore in PlayerScores) {
			playerScore.enabled = false;
		}
	}
	
	private void Retry () {
		MainMenu_Leaderboard.Instance.LoadLeaderboardScores(Leaderboard);
	}
}
