using UnityEngine;

/// <summary>
/// Serializable so that these entries can be edited per joint in the Inspector.
/// </summary>
[System.Serializable]
public class NonAffectedJoints {
	/// <summary>
	/// The joint that won't be bended towards the target.
	/// </summary>
	public Transform joint;
	
	/// <summary>
	/// The effect amount for the non affected joint. -1 (no rotation), 0 (full look toward target), 1 (original rotation)
	/// </summary>
	public float effect = 0f;
}
