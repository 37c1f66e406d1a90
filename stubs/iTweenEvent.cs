// Stand-in for the iTween animation plug-in's event component (not its code): a named tween on an
// object that Play starts; the tween's animation itself is not rendered here.
using UnityEngine;

public class iTweenEvent : MonoBehaviour {
	public string tweenName = "";
	public float time = 0.5f;
	private float startTime = float.NegativeInfinity;

	public bool playing { get { return Time.time < startTime + time; } }

	public static iTweenEvent GetEvent(GameObject obj, string name) {
		foreach (iTweenEvent tween in obj.GetComponents<iTweenEvent>())
			if (tween.tweenName == name) return tween;
		return null;
	}

	public void Play() { startTime = Time.time; }
}
