using UnityEngine;

/// <summary>
/// The camera that watches the player's ragdoll: it takes the place of the camera it replaces and
/// looks at its target every frame.
/// </summary>
public class Player_DeathCamera : MonoBehaviour {
	public Transform target;
	
	public void EnableCamera (Transform from) {
		transform.position = from.position;
		transform.rotation = from.rotation;
		if (from.camera) from.camera.enabled = false;
		camera.enabled = true;
	}
	
	public void DisableCamera () {
		camera.enabled = false;
	}
	
	private void LateUpdate () {
		if (camera.enabled && target) transform.LookAt(target);
	}
}
