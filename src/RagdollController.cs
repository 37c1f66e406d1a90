using UnityEngine;

/// <summary>
/// The player's ragdoll: it takes the pose of the living model, then its bodies go to physics.
/// </summary>
public class RagdollController : MonoBehaviour {
	public Transform modelMesh;
	
	/// <summary>
	/// Copies the pose bone by bone; the bones of both hierarchies are in the same order.
	/// </summary>
	public void CopyTransformsRecursive (Transform source, Transform target, Vector3 velocity) {
		target.position = source.position;
		target.rotation = source.rotation;
		if (target.rigidbody) target.rigidbody.velocity = velocity;
		
		for (int i = 0; i < source.childCount && i < target.childCount; i++) {
			CopyTransformsRecursive(source.GetChild(i), target.GetChild(i), velocity);
		}
	}
	
	public void EnableRagdoll () {
		gameObject.SetActive(true);
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.isKinematic = false;
		}
	}
	
	// Every body of the ragdoll is pushed along the force.
	public void SetForceAtPos (Vector3 position, Vector3 force) {
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.velocity = body.velocity + force;
		}
	}
}
