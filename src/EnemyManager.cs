/*
 * Holds the shared enemy controller list; Instance is whichever manager awoke last.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
	public static EnemyManager Instance;
	
	public List<EnemyController> EnemyList = new List<EnemyController>();
	
	private void Awake () {
		Instance = this;
	}
}
