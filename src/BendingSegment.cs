using UnityEngine;

/// <summary>
/// Inspector settings for bending one bone chain toward a look target. Unity serializes only the
/// public fields. The internal fields below are runtime state and are not saved or shown in the
/// Inspector.
/// </summary>
[System.Serializable]
public class BendingSegment {
	
	/// <summary>
	/// The multiplier factor this segment should have on the total bending. Ie this segment's bending will be multiplied with this factor
	/// </summary>
	public float bendingMultiplier = 0.6f;
	
	/// <summary>
	/// The segment's first bone to bend.
	/// </summary>
	public Transform firstTransform;
	
	/// <summary>
	/// The last bone to bend in this segment.
	/// </summary>
	public Transform lastTransform;
	
	/// <summary>
	/// The threshold angle difference beore this segment will bend when using the whole body look method.
	/// </summary>
	public float thresholdAngleDifference;
	
	/// <summary>
	/// The maximum angle difference allowed between the segment's bones when bending when using the whole body look method.
	/// </summary>
	public float maxAngleDifference = 30f;
	
	/// <summary>
	/// The maximum bending angle of the segment
	/// </summary>
	public float maxBendingAngle = 80f;
	
	/// <summary>
	/// The responsiveness of this segment when bending when using the spine look method. High values gives fast response.
	/// </summary>
	public float responsiveness = 5f;
	
	//This is the angle the segment is currently facing, relative to the look target
	internal float angleH;
	/// <summary>
	/// Together with angleH, this is one of the two angle components of the current facing relative
	/// to the look target.
	/// </summary>
	internal float angleV;
	
	//If using the whole body look method, this variable keeps track at which height the character is looking in the upwards direction. -1 is straight down, 1 is straight up (in the character's local space)
	internal Vector3 dirUp;
	
	//This is the forward direction of the head or eye(s), depending on what the bending target is
	internal Vector3 referenceLookDir;
	
	//This is the upwards direction of the head or eye(s), depending on what the bending target is
	internal Vector3 referenceUpDir;
	
	//The number of bones in this segment
	internal int chainLength;
	
	//The rotations of the segment's bones when this script started
	internal Quaternion[] origRotations;
}
