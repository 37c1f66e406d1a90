using UnityEngine;

/// <summary>
/// Hands each enemy that comes into play a free spawner.
/// </summary>
public class EnemySpawnManager : MonoBehaviour {
	public static EnemySpawnManager Instance;
	
	public EnemySpawner[] Spawners;
	
	private void Awake () {
		Instance = this;
	}
	
	// The spawner returned is busy until its enemy calls OnSpawn; null when none is free.
	public EnemySpawner RequestRespawn () {
		foreach (EnemySpawner spawner in Spawners) {
			if (!spawner.Busy) {
				spawner.Busy = true;
				return spawner;
			}
		}
		return null;
	}
}
