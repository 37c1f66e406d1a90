/*
 * A third-person camera that follows the soldier, turning mouse or swipe input into yaw and pitch
 * and sitting behind and to one side of a pivot. Each LateUpdate, GetInput updates x and y, then
 * CameraMovement picks aim or normal framing, pulls the camera in front of walls found by
 * raycasts, smooths its position and aims it. The target transform is both the pivot and the
 * carrier of the input rotation, and its forward and right vectors set the next frame's camera
 * direction.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour {

	public TP_Controller ControllerScript;
	public Targeting TargetingScript;
	
	
	public SettingsMenu_Sensitivity Sensitivity;
	
	public Transform target;
	public Transform soldier;
	public Vector2 speed = new Vector2(135,135);
	public Vector2 aimSpeed = new Vector2(70,70);
	
	public float fireSpeedMod = 0.5f;
	private Vector2 fireSpeed;
	
	public Vector2 maxSpeed = new Vector2(100,100);
	
	private float x;
	private float y;
	
	public int yMinLimit = -90;
	public int yMaxLimit = 90;
	
	public int normalFOV = 60;
	public int zoomFOV = 30;
	public float lerpSpeed = 8.0f;
	
	private Transform camTransform;
	private Quaternion rotation;
	private Vector3 position;
	private float distance = 10.0f;
	
	
	public float normalModeY = 10.0f;
	public Vector3 normalDirection = new Vector3(-1.5f, 0, 0.1f);
	public Vector3 aimDirection = new Vector3(-1, 0, 0.3f);
	
	public float smoothTime = 0.04f;
	
	public float normalHeight = 1.5f;
	public float aimHeight = 1.5f;
	public float minHeight = 0.5f;
	public float maxHeight = 2;

	public float normalDistance = 4f;
	public float aimDistance = 2.5f;
	public float minDistance = 0.3f;
	public float maxDistance = 2.5f;
	
	public float X {
		get {
			return x;
		}
		set {
			x = value;
		}
	}

	public float SpeedMod { get; set; }
	public float SensitivityMod { get; set; }

	Quaternion originalSoldierRotation;

	private float deltaTime;


	public LayerMask hitLayer;
		
	private Vector3 cPos;
	private float _targetDistance;
	private Vector3 _camDir;
	private float _targetHeight;
	private RaycastHit _hit;
	private Vector3 oldPos;
	private Vector3 _desiredPos;
	private float velX;
	private float velY;
	private float velZ;

	private bool debug_mouseEnabled;


	private void Awake()
	{
		if (!ControllerScript)
			ControllerScript = GameObject.FindWithTag("Player").GetComponent<TP_Controller>();
		
		if (!TargetingScript)
			TargetingScript = GameObject.FindWithTag("Player").GetComponent<Targeting>();
		
		//check if mouse input is for debugging or release
		if (SystemInfo.deviceType == DeviceType.Desktop)
			debug_mouseEnabled = true;
		else
			debug_mouseEnabled = false;
		
		// Hooked up in Awake so that an aim press turns the yaw toward the current targeting enemy
		// through RotateAimCamera.
		ControllerScript.OnAimButtonEvent += RotateAimCamera;
	}
	
	// Use this for initialization
	void Start () {	
		//set camera tracker to null
		target.parent = null;
		
		camTransform = transform;
		
		Vector3 euler = camTransform.eulerAngles;
		
		
		
		// Yaw and pitch start from the camera's current orientation, so the first frame doesn't
		// jump.
		x = euler.y;
		y = euler.x;
		
		originalSoldierRotation = soldier.rotation;
		
		_targetDistance = normalDistance;
		cPos = soldier.position + new Vector3(0, normalHeight, 0);
		oldPos = camTransform.position;
		_desiredPos = camTransform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {

		//if player is not in game, don't run camera pan
		if (PlayerManager.State != GameState.Play)
			return;
		
		deltaTime = Time.deltaTime;

		// Input is read before movement, so this frame's yaw and pitch reach the target rotation
		// set at the end of CameraMovement.
		GetInput();
				
		CameraMovement();
	}

	private void CameraMovement()
	{
		//update depending on AimMode
		if (ControllerScript.AimMode)
		{
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoomFOV, deltaTime * lerpSpeed);
			
			// Only x and z of the direction vectors are used, as weights on the target's forward
			// and right; the default normal direction (-1.5, 0, 0.1) puts the camera mostly behind
			// the pivot and a little to its right.
			_camDir = (aimDirection.x * target.forward) + (aimDirection.z * target.right);
			_targetHeight = aimHeight;
			_targetDistance = aimDistance;
			
			//decrease sensitivy when zoomed in
            
			SensitivityMod = ((float)zoomFOV / (float)normalFOV);
		}
		else 
		{
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, normalFOV, deltaTime * lerpSpeed);
			
			_camDir = (normalDirection.x * target.forward) + (normalDirection.z * target.right);
			_targetHeight = normalHeight;
			_targetDistance = normalDistance;
			
			SensitivityMod = 1.0f;
		}
		_camDir = _camDir.normalized;
		
		
		cPos = soldier.position + new Vector3(0, _targetHeight, 0);
		if (Physics.Raycast (cPos, _camDir, out _hit, _targetDistance + .2f, hitLayer))
		{
			// A wall closer than the target distance raises the pivot toward maxHeight in
			// proportion. With normal settings and a hit at 2.1, t = (2.0 - 0.3) / (4 - 0.3) ≈
			// 0.46, and the height becomes about 1.77 instead of 1.5.
			float t = _hit.distance - 0.1f;
			t -= minDistance;
			t /= (_targetDistance - minDistance);
			_targetHeight = Mathf.Lerp(maxHeight, _targetHeight, Mathf.Clamp(t, 0.0f, 1.0f));
			cPos = soldier.position + new Vector3(0, _targetHeight, 0);
		}
		// Cast again from the raised pivot and stop 0.1 in front of any hit, but not behind the
		// pivot. The extra 0.2 of range also catches walls just past the target distance.
		if (Physics.Raycast(cPos, _camDir, out _hit, _targetDistance + .2f, hitLayer))
		{
			
			_targetDistance = Mathf.Max(0f, _hit.distance - 0.1f);
		}
		Vector3 lookAtPos = cPos;
		
		// The look point is shifted sideways by the camera's own sideways offset, so the camera
		// looks past the soldier's shoulder and not at its centre.
		lookAtPos = lookAtPos + target.right * Vector3.Dot(_camDir * (_targetDistance), target.right); //side aim
		
		_desiredPos = cPos + (_camDir * _targetDistance);
		
		
		
		// Each axis is damped on its own, with velX, velY and velZ carrying the damping velocity
		// from one frame to the next.
		float posX = Mathf.SmoothDamp(camTransform.position.x, _desiredPos.x, ref velX, smoothTime);
		float posY = Mathf.SmoothDamp(camTransform.position.y, _desiredPos.y, ref velY, smoothTime);
		float posZ = Mathf.SmoothDamp(camTransform.position.z, _desiredPos.z, ref velZ, smoothTime);
		camTransform.position = new Vector3(posX, posY, posZ);
		
		camTransform.LookAt(lookAtPos); //turn camera towards lookAtPos
		target.position = cPos; //move target towards cpos
		
		// Rotating the target here means next frame's _camDir, built from target.forward and
		// target.right, follows this frame's input.
		target.rotation = Quaternion.Euler(y, x, 0); //rotate according to input
		
		oldPos = camTransform.position;
	}

	
	void GetInput ()
	{
		Vector2 speedWithAim;
		
		if (ControllerScript.AimMode) {
			speedWithAim = aimSpeed;
		} else {
			speedWithAim = speed;
		}
		
		fireSpeed = speedWithAim * fireSpeedMod;
		
		//modify sensitivity depending on state
		if (ControllerScript.AimMode)
		{
			// The float casts keep the ratio from being integer division. With SensValue at half
			// of MaxSens, the modifier is 0.3 while aiming and 0.6 otherwise.
			SensitivityMod = Mathf.Lerp(.1f, .5f, (float)Sensitivity.SensValue / (float)Sensitivity.MaxSens);
		}
		else
		{
			SensitivityMod = Mathf.Lerp(.2f, 1f, (float)Sensitivity.SensValue / (float)Sensitivity.MaxSens);
		}
		
		// Desktop builds read the mouse axes and other devices read the swipe direction; each
		// frame's change is clamped to ±maxSpeed.
		if (debug_mouseEnabled)
		{
			x += Mathf.Clamp(Input.GetAxis("Mouse X") * SensitivityMod, -maxSpeed.x, maxSpeed.x);
			y -= Mathf.Clamp(Input.GetAxis("Mouse Y") * SensitivityMod, -maxSpeed.y, maxSpeed.y);
		}
		else 
		{			
			if (SwipeLook.Instance.SwipeDirection.magnitude > 0) 
			{
				x += Mathf.Clamp(SwipeLook.Instance.SwipeDirection.x * SensitivityMod, -maxSpeed.x, maxSpeed.x);
				y -= Mathf.Clamp(SwipeLook.Instance.SwipeDirection.y * SensitivityMod, -maxSpeed.y, maxSpeed.y);
			}
		}
		
		
		
		//if player is in aiming mode - control vertical pan according to aim angle
		if (ControllerScript.AimMode)
		{
			y = ClampAngle(y, yMinLimit, yMaxLimit);
		}
		else //else, normal vertical pan
		{
			// Outside aim mode, vertical input is thrown away and pitch is held at normalModeY.
			y = normalModeY;
		}
	}
	
	/// <summary>
	/// Wraps the angle by at most one turn and then clamps it, so 370 becomes 10 and stays 10
	/// within the default ±90 limits.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	private void RotateAimCamera()
	{
		if (TargetingScript.TargetTransform != null)
		{
			Vector3 targetPosition = TargetingScript.TargetTransform.position;
			
			// The sign of the target's x in camera space shows which side it lies on; a point at
			// exactly x = 0 leaves the yaw unchanged.
			if (camTransform.InverseTransformPoint(targetPosition).x < 0.0f) // pan right
			{
				x -= Vector3.Angle(target.forward, targetPosition - target.position) + _targetDistance;
			}
			else if(camTransform.InverseTransformPoint(targetPosition).x > 0.0f) // pan left
			{
				x += Vector3.Angle(target.forward, targetPosition - target.position) - _targetDistance;
			}
				
			y = 0.0f;
		}
	}

}
