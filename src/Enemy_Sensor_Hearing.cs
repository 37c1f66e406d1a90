using UnityEngine;

/// <summary>
/// An enemy that has seen the player makes the other enemies within HearingRange hear it.
/// </summary>
public class Enemy_Sensor_Hearing : MonoBehaviour {
	public float HearingRange = 15f;
	
	public bool TargetHeard { get; set; }
	
	public void NotifyEnemies (Vector3 position) {
		foreach (Enemy_Sensor_Hearing other in (Enemy_Sensor_Hearing[])FindObjectsOfType(typeof(Enemy_Sensor_Hearing))) {
			if (other != this && Vector3.Distance(other.transform.position, position) <= HearingRange) {
				other.TargetHeard = true;
			}
		}
	}
}
