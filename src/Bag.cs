using UnityEngine;

public class Bag : MonoBehaviour {
	
	public ParticleEmitter PickupParticles;
	
	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Only the player collects the bag. The optional particles spawn where the bag was before it
	/// destroys itself.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			if (PickupParticles != null)
				Instantiate(PickupParticles, transform.position, Quaternion.identity); // put particle at position & rotation of collided health bag

			Destroy(gameObject);
		}
	}
}
