using UnityEngine;

/// <summary>
/// Only the player takes the ammo pack; the pickup is announced with its amount and the pack goes.
/// </summary>
public class AmmoPackPickup : MonoBehaviour {
	public delegate void AmmoPickupHandler(float amount);
	public static event AmmoPickupHandler onAmmoPickup;
	
	public float Amount = 30f;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			if (onAmmoPickup != null)
				onAmmoPickup(Amount);
			
			Destroy(gameObject);
		}
	}
}
