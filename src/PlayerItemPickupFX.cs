/*
 * Flashes a pickup ring on the player whenever an ammo pack is picked up, and hides it again after
 * animationTime seconds.
 */
using UnityEngine;

public class PlayerItemPickupFX : MonoBehaviour {
	
	public float animationTime = .5f;
	
	public GameObject PickupRing;
	
	
	private float timer;
	
	private void Awake() 
	{
		AmmoPackPickup.onAmmoPickup += OnPickup;
	}
	
	private void OnDestroy()
	{
		// Unsubscribing from the static event stops it from calling into a destroyed component.
		AmmoPackPickup.onAmmoPickup -= OnPickup;
	}
	
	// Use this for initialization
	void Start () {
		PickupRing.SetActiveRecursively(false);
		
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (PickupRing.active)
		{
			if (timer > animationTime)
			{
				timer = 0;
				PickupRing.SetActiveRecursively(false);
			}
			
			timer += Time.deltaTime;
		}
	}
	
	private void OnPickup(float amount)
	{
		PickupRing.SetActiveRecursively(true);
		
		iTweenEvent.GetEvent(PickupRing, "scale").Play();
		iTweenEvent.GetEvent(PickupRing, "fade").Play();
	}
}
