/*
 * Gives the player a speed boost while enabled, with the same setup as the reflect armor. Start
 * registers it on the ArmorSlot and retextures the player, and PlayerArmor turns the effect on
 * when armor is depleted and off when it recharges.
 */
using UnityEngine;

public class ArmorEffect_Speed : MonoBehaviour, IPlayerArmor
{
	public TP_Motor motorScript;
	public GameObject PlayerObject;
	public Texture ArmorTexture;
	public float SpeedBoost = 10.0f;
	
	void Start()
	{
		PlayerObject = GameObject.FindWithTag("Player");
		GameObject.FindWithTag("Player").GetComponent<ArmorSlot>().ArmorScript.ArmorEffect = this;
		motorScript = PlayerObject.GetComponent<TP_Motor>();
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
		motorScript.SpeedModifier = SpeedBoost;
	}
		
	public void DisableEffect()
	{
		// Resets the modifier to 0, not to whatever value it held before the boost.
		motorScript.SpeedModifier = 0.0f;
	}
}
