/*
 * While enabled, sends the damage the player takes back to the attacking enemy. Start registers
 * this component as the armor effect on the player's ArmorSlot and retextures the player.
 * PlayerArmor calls EnableEffect when armor runs out and DisableEffect when it recharges, which
 * hooks ReflectHitDamage onto and off the PlayerHealth HitEvent.
 */
using UnityEngine;

public class ArmorEffect_Reflect : MonoBehaviour, IPlayerArmor
{
	public PlayerHealth healthScript;
	public GameObject PlayerObject;
	public Texture ArmorTexture;
	public float DamageMultiplier = 10.0f;
	// Use this for initialization
	void Start()
	{
		PlayerObject = GameObject.FindWithTag("Player");
		GameObject.FindWithTag("Player").GetComponent<ArmorSlot>().ArmorScript.ArmorEffect = this;
		healthScript = PlayerObject.GetComponent<PlayerHealth>();
		if (PlayerObject)
		{
			Renderer[] render = PlayerObject.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < render.Length; i++)
			{
				if (render[i].sharedMaterial.name == "Granny")
				{
					render[i].sharedMaterial.SetTexture("_MainTex", ArmorTexture);
					break;
				}
			}
		}
	}

	public void EnableEffect()
	{
		healthScript.HitEvent += new EventHandler(ReflectHitDamage);
	}
		
	public void DisableEffect()
	{
		healthScript.HitEvent -= new EventHandler(ReflectHitDamage);
	}

	private void ReflectHitDamage()
	{
		// LastHitAmount is negative, so a -5 hit with the default multiplier of 10 takes 50 from
		// the attacker.
		if (healthScript.AttackerWeapon != null)
			healthScript.AttackerWeapon.ControllerScript.HealthScript.AdjustCurrentHealth((int)(healthScript.LastHitAmount * DamageMultiplier));
	}
}
