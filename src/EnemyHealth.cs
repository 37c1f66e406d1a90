using UnityEngine;

/// <summary>
/// An enemy's health. A loss marks it hit, a large loss critically hit, both cleared after
/// HitResetDelay. At zero the enemy dies and leaves play; leaving play raises onEnemyRespawn.
/// </summary>
public class EnemyHealth : MonoBehaviour {
	public event EventHandler onEnemyRespawn;
	
	public int MaxHealth = 100;
	public int CriticalHitAmount = 30;
	public float HitResetDelay = 0.5f;
	
	public int CurHealth { get; set; }
	public bool IsHit { get; set; }
	public bool IsCriticalHit { get; set; }
	public Vector3 HitForce { get; set; }
	
	private void Awake () {
		CurHealth = MaxHealth;
	}
	
	private void OnDisable () {
		if (onEnemyRespawn != null) onEnemyRespawn();
	}
	
	public void AdjustCurrentHealth (int amount) {
		CurHealth += amount;
		
		if (amount < 0) {
			IsHit = true;
			if (-amount >= CriticalHitAmount) IsCriticalHit = true;
			
			CancelInvoke("ResetHit");
			Invoke("ResetHit", HitResetDelay);
		}
		
		if (CurHealth > MaxHealth) CurHealth = MaxHealth;
		if (CurHealth <= 0) {
			CurHealth = 0;
			LevelStats.EnemiesKilled++;
			Audio_TauntManager.Instance.PlayEnemyKilled();
			gameObject.SetActive(false);
		}
	}
	
	private void ResetHit () {
		IsHit = false;
		IsCriticalHit = false;
	}
}
