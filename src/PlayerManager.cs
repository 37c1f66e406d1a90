using UnityEngine;

/// <summary>
/// Sits on the object tagged "Player": holds the state of the round and the player's rank, and
/// counts the game time while the round is played.
/// </summary>
public class PlayerManager : MonoBehaviour {
	public static GameState State;
	
	public int rank;
	
	private void Awake () {
		State = GameState.Play;
		LevelStats.Reset();
		LoadPlayerRank();
	}
	
	private void Update () {
		if (State == GameState.Play) LevelStats.GameTime += Time.deltaTime;
	}
	
	public int LoadPlayerRank () {
		rank = PlayerPrefs.GetInt("player_rank");
		return rank;
	}
}
