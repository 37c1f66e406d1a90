using UnityEngine;

/// <summary>
/// Reads the player's input: the aim button (right mouse) toggles AimMode, and the movement axes
/// go to the motor.
/// </summary>
public class TP_Controller : MonoBehaviour {
	public CharacterController controller;
	public bool AimMode;
	
	public event EventHandler OnAimButtonEvent;
	
	private TP_Motor motor;
	
	private void Awake () {
		if (!controller) controller = GetComponent<CharacterController>();
		motor = GetComponent<TP_Motor>();
	}
	
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse1)) {
			AimMode = !AimMode;
			if (OnAimButtonEvent != null) OnAimButtonEvent();
		}
		
		motor.Move(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
	}
}
