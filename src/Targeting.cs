using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the list of active enemies within Range of the player, the nearest one as the target.
/// </summary>
public class Targeting : MonoBehaviour {
	public float Range = 30.0f;
	
	public EnemyController TargetEnemy;
	public Transform targetTransform;
	public List<EnemyController> TargetEnemyList = new List<EnemyController>();
	
	public Transform TargetTransform {
		get { return targetTransform; }
	}
	
	private void Update () {
		TargetEnemyList.Clear();
		TargetEnemy = null;
		targetTransform = null;
		
		float nearest = Range;
		foreach (EnemyController enemy in (EnemyController[])FindObjectsOfType(typeof(EnemyController))) {
			float distance = Vector3.Distance(transform.position, enemy.transform.position);
			if (distance > Range) continue;
			
			TargetEnemyList.Add(enemy);
			if (distance <= nearest) {
				nearest = distance;
				TargetEnemy = enemy;
				targetTransform = enemy.transform;
			}
		}
	}
}
