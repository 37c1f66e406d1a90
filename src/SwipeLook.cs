using UnityEngine;

/// <summary>
/// This frame's swipe across the screen, as the mouse axes report it.
/// </summary>
public class SwipeLook : MonoBehaviour {
	public static SwipeLook Instance;
	
	public Vector2 SwipeDirection {
		get { return new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")); }
	}
	
	private void Awake () {
		Instance = this;
	}
}
