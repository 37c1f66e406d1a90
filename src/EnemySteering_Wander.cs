using UnityEngine;

/// <summary>
/// Walks the enemy's agent to random points within WanderRadius, a new one each time it arrives.
/// </summary>
public class EnemySteering_Wander : MonoBehaviour {
	public float WanderRadius = 10f;
	
	private NavMeshAgent agent;
	private Vector3 wanderPoint;
	private bool hasPoint;
	
	private void Awake () {
		agent = GetComponent<NavMeshAgent>();
	}
	
	public void Wander () {
		if (!hasPoint || Vector3.Distance(transform.position, wanderPoint) < 1f) {
			wanderPoint = transform.position + new Vector3(Random.Range(-WanderRadius, WanderRadius), 0, Random.Range(-WanderRadius, WanderRadius));
			hasPoint = true;
		}
		agent.destination = wanderPoint;
	}
	
	public void CancelNavigationRequest () {
		hasPoint = false;
		agent.Stop();
	}
}
