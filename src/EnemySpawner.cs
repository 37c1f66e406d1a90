using UnityEngine;

/// <summary>
/// A place where enemies come into play; each walks out to MoveTarget first.
/// </summary>
public class EnemySpawner : MonoBehaviour {
	public Transform MoveTarget;
	
	public bool Busy { get; set; }
	
	// Called when the spawned enemy has left the spawner.
	public void OnSpawn () {
		Busy = false;
	}
}
