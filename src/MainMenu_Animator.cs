/*
 * Loops the mesh's animation between a base idle and two alternate idles for as long as the
 * component stays enabled.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_Animator : MonoBehaviour {
	public Transform MeshTransform;
	
	void Start () {
		StartCoroutine(SetIdleState());
	}
	
	IEnumerator SetIdleState() {
		while (enabled) {
			MeshTransform.animation.CrossFade("idle");
			// The base idle lasts a random 5 to 10 seconds, because Random.value lies between 0
			// and 1.
			yield return new WaitForSeconds(5 + Random.value * 5);
			
			MeshTransform.animation.CrossFade("idle2");
			yield return new WaitForSeconds(3);
			
			MeshTransform.animation.CrossFade("idle");
			yield return new WaitForSeconds(5 + Random.value * 5);
			
			MeshTransform.animation.CrossFade("idle3");
			yield return new WaitForSeconds(2);
			
			MeshTransform.animation.CrossFade("idle");
		}
	}
}
