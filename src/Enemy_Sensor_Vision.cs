using UnityEngine;

/// <summary>
/// Sees the player within ViewDistance and ViewAngle of its forward when nothing on ObstacleMask
/// stands between.
/// </summary>
public class Enemy_Sensor_Vision : MonoBehaviour {
	public float ViewDistance = 20f;
	public float ViewAngle = 60f;
	public LayerMask ObstacleMask;
	
	private Transform player;
	
	private void Awake () {
		player = GameObject.FindWithTag("Player").transform;
	}
	
	public bool TargetVisible {
		get {
			if (!player.gameObject.activeInHierarchy) return false;
			
			Vector3 toPlayer = player.position - transform.position;
			return toPlayer.magnitude <= ViewDistance
				&& Vector3.Angle(transform.forward, toPlayer) <= ViewAngle
				&& !Physics.Linecast(transform.position, player.position, ObstacleMask);
		}
	}
}
