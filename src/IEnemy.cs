/// <summary>
/// Declares no members, so implementing it requires nothing of a class.
/// </summary>
public interface IEnemy {
}
