using UnityEngine;

/// <summary>
/// Pins the player to HeliSeat every frame so it rides with the seat.
/// </summary>
public class PlayerController : MonoBehaviour {
	
	public Transform HeliSeat;
	
	
	
	// Use this for initialization
	void Start () {
		transform.position = HeliSeat.position;
		transform.rotation = HeliSeat.rotation;
	}
	
	// Update is called once per frame - keep transform attached to the seat
	void Update () {
		transform.position = HeliSeat.position;
		transform.rotation = HeliSeat.rotation;
	}
	
	
}
