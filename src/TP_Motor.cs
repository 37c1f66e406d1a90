using UnityEngine;

/// <summary>
/// Moves the player's CharacterController along the camera's view, flattened, at MoveSpeed plus
/// SpeedModifier, and adds the distance to the round's stats.
/// </summary>
public class TP_Motor : MonoBehaviour {
	public float MoveSpeed = 5.0f;
	public float SpeedModifier { get; set; }
	
	private CharacterController controller;
	
	private void Awake () {
		controller = GetComponent<CharacterController>();
	}
	
	public void Move (float horizontal, float vertical) {
		Transform view = Camera.main ? Camera.main.transform : transform;
		Vector3 forward = view.forward;
		forward.y = 0;
		Vector3 direction = forward.normalized * vertical + view.right * horizontal;
		if (direction.magnitude > 1) direction = direction.normalized;
		
		Vector3 motion = direction * (MoveSpeed + SpeedModifier) * Time.deltaTime;
		controller.Move(motion);
		LevelStats.DistanceTravelled += motion.magnitude;
	}
}
