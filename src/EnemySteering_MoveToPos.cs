using UnityEngine;

/// <summary>
/// Steers the enemy's agent to Target.
/// </summary>
public class EnemySteering_MoveToPos : MonoBehaviour {
	public Vector3 Target;
	
	private NavMeshAgent agent;
	
	private void Awake () {
		agent = GetComponent<NavMeshAgent>();
	}
	
	public void MoveToTarget () {
		agent.destination = Target;
	}
	
	public void CancelNavigationRequest () {
		agent.Stop();
	}
}
