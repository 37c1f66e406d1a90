/// <summary>
/// The state of a round, held in PlayerManager.State.
/// </summary>
public enum GameState {
	Play,
	GameOver
}
