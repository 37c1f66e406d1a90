using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
/// Minimum and Maximum values can be used to constrain the possible rotation
/// To make an FPS style character:
/// - Create a capsule.
/// - Add a rigidbody to the capsule
/// - Add the MouseLook script to the capsule.
///   -> Set the mouse look to use SwipeLook
public class CameraLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationX = 0F;
	float rotationY = 0F;
	
	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			// This local shadows the rotationX field, so yaw builds on the current transform angle
			// and minimumX/maximumX are not applied in this mode.
			float rotationX = transform.localEulerAngles.y + SwipeLook.Instance.SwipeDirection.y * sensitivityX; // only swipe on Y axis rotates camera in X axis
			rotationY += SwipeLook.Instance.SwipeDirection.x * sensitivityY; // only swipe on X axis rotates camera in Y axis
			// Pitch is kept within minimumY..maximumY, ±60 degrees by default. It is negated
			// because a positive Euler x tilts the view down.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		} else if (axes == RotationAxes.MouseX) 
		{
			// In this mode the swipe axes are not crossed: swipe x drives yaw and is clamped to
			// minimumX..maximumX.
			rotationX += SwipeLook.Instance.SwipeDirection.x * sensitivityX;
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);

			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotationX, 0);
		}
		else 
		{
			rotationY += SwipeLook.Instance.SwipeDirection.y * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
