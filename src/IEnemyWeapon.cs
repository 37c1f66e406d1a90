/// <summary>
/// A weapon that names its EnemyController and can fire and reset spread.
/// </summary>
public interface IEnemyWeapon {
	EnemyController ControllerScript { get; }
	void ResetSpread();
	void FireWeapon();
}
