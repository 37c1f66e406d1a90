using UnityEngine;

/// <summary>
/// The guard's gun: it shoots the guard's CurrentTarget, the player or an objective, at FireRate.
/// Each shot widens the spread, the chance that the next shot misses, up to MaxSpread.
/// </summary>
public class EnemyWeapon_Gun : MonoBehaviour, IEnemyWeapon {
	public int Damage = 5;
	public float FireRate = 0.5f;
	public float SpreadPerShot = 0.05f;
	public float MaxSpread = 0.5f;
	
	private EnemyController controllerScript;
	private float spread;
	private float nextFireTime;
	
	public EnemyController ControllerScript {
		get { return controllerScript; }
	}
	
	private void Awake () {
		controllerScript = GetComponent<EnemyController>();
		controllerScript.ActiveWeapon = this;
	}
	
	public void ResetSpread () {
		spread = 0f;
	}
	
	public void FireWeapon () {
		Transform target = controllerScript.CurrentTarget;
		if (Time.time < nextFireTime || target == null) return;
		
		nextFireTime = Time.time + FireRate;
		bool hit = Random.value >= spread;
		spread = Mathf.Clamp(spread + SpreadPerShot, 0f, MaxSpread);
		if (!hit) return;
		
		PlayerHealth player = target.GetComponent<PlayerHealth>();
		TargetObjectiveHealth objective = target.GetComponent<TargetObjectiveHealth>();
		if (player != null) {
			player.AttackerWeapon = this;
			player.HitPosition = target.position;
			player.KillerPosition = transform.position;
			player.AdjustCurrentHealth(-Damage);
		} else if (objective != null) {
			objective.AdjustCurrentHealth(-Damage);
		}
	}
}
