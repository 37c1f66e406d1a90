/// <summary>
/// The effect of an armor, on while the armor is depleted.
/// </summary>
public interface IPlayerArmor {
	void EnableEffect();
	void DisableEffect();
}
