using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A part of the in-game HUD; every anchor is listed so that all of them can be hidden at death.
/// </summary>
public class HUD_IngameAnchor : MonoBehaviour {
	public static List<HUD_IngameAnchor> anchorList = new List<HUD_IngameAnchor>();
	
	private void Awake () {
		anchorList.Add(this);
	}
	
	private void OnDestroy () {
		anchorList.Remove(this);
	}
	
	public void DisableAnchor () {
		gameObject.SetActive(false);
	}
}
