/// <summary>
/// The counters of the round that the daily goals read.
/// </summary>
public class LevelStats {
	public static int EnemiesKilled;
	public static int EnemiesKilledWithHandbag;
	public static int EnemiesKilledWithHeadshots;
	public static int BarrelsDestroyed;
	public static int BullseyesDestroyed;
	public static int Coins;
	public static int RoundsShot;
	public static int ArmorDepletedCounter;
	
	public static float DistanceTravelled;
	public static float GameTime;
	public static float AmmoRefillProgress;
	
	public static bool AmmoDepleted;
	
	/// <summary>Starts a round's counters from zero.</summary>
	public static void Reset () {
		EnemiesKilled = EnemiesKilledWithHandbag = EnemiesKilledWithHeadshots = 0;
		BarrelsDestroyed = BullseyesDestroyed = Coins = RoundsShot = ArmorDepletedCounter = 0;
		DistanceTravelled = GameTime = AmmoRefillProgress = 0f;
		AmmoDepleted = false;
	}
}
