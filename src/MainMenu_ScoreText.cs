/*
 * Shows the total score with digit grouping, e.g. 5000 as 5,000 in an English culture, and
 * refreshes it on each onScoreChanged from MainMenu_Manager.
 */
using UnityEngine;

public class MainMenu_ScoreText : MonoBehaviour {
	public UILabel gui;
	public int ScoreOnFirstLoad = 5000;

	private void Awake () {
	
	}

	private void OnDestroy () {
		MainMenu_Manager.Instance.onScoreChanged -= ChangeScoreText;
	}
	
	private void Start () {
		SetScoreText();
		MainMenu_Manager.Instance.onScoreChanged += ChangeScoreText;
	}
	
	// Load score and set GUI value
	public void SetScoreText () {
		int score = 0;

		// On first run the key is missing, so ScoreOnFirstLoad is stored and used; setting
		// TotalScore below does not raise onScoreChanged.
		if (PlayerPrefs.HasKey("total_score"))
		{
			score = PlayerPrefs.GetInt("total_score");
		}
		else
		{
			score = ScoreOnFirstLoad;
			PlayerPrefs.SetInt("total_score", score);
			PlayerPrefs.Save();
		}

		gui.text = string.Format("{0:n0}", score);
		MainMenu_Manager.Instance.TotalScore = score;
	}
	
	// Update text when ScoreChanged event occurs
	private void ChangeScoreText () {
		gui.text = string.Format("{0:n0}", MainMenu_Manager.Instance.TotalScore);
	}
}
