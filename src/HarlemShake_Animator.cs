using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Represents set of properties for the animation part.
/// </summary>
[System.Serializable]
public class AnimationPartProperties {
    public Transform mixingTransform; // Mixing transform for the animation
    public AnimationClip mixingAnimation; // Animation that attached to the mixing transform
    public float speed; // Animation speed
}

/*
 * Mixing transform Animator.
 * 
 * Allows to play mixed animations.
 */
public class HarlemShake_Animator : MonoBehaviour {
	public List<AnimationPartProperties> animations; // list of animations for each mixing transform.
	
	void Awake () {
        // add mixing transform for each animation
        foreach (AnimationPartProperties part in animations) {
            // The clip is restricted to this transform and its children.
            animation[part.mixingAnimation.name].AddMixingTransform(part.mixingTransform);
            // Layer is list index plus one: the first part gets layer 1, above base layer 0, and
            // later parts win on shared bones.
            animation[part.mixingAnimation.name].layer = animations.IndexOf(part) + 1;
        }
	}
	
	void Start () {
	    // play each animation and set animation prop.
		foreach (AnimationPartProperties part in animations) {
            // Each part is on its own layer, so this fade doesn't stop the other parts.
            animation.CrossFade(part.mixingAnimation.name);
            animation[part.mixingAnimation.name].speed = part.speed;
        }
	}
}
