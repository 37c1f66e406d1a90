using UnityEngine;

/// <summary>
/// The health of an objective that the guards move to and shoot.
/// </summary>
public class TargetObjectiveHealth : MonoBehaviour {
	public int MaxHealth = 500;
	public int CurHealth;
	
	private void Awake () {
		CurHealth = MaxHealth;
	}
	
	public void AdjustCurrentHealth (int amount) {
		CurHealth = Mathf.Clamp(CurHealth + amount, 0, MaxHealth);
	}
}
