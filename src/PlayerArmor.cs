/*
 * Holds the player's armor, which soaks up damage before health does, and turns the armor effect
 * on when armor runs out. PlayerHealth sends hits into AdjustCurrentArmor and calls Recharge each
 * frame while the player hasn't been hit recently. ArmorEffect must be set by an armor effect
 * before armor first depletes.
 */
using UnityEngine;
using System.Collections;

public class PlayerArmor : MonoBehaviour 
{
	public IPlayerArmor ArmorEffect;
	
	public UISlider ArmorBar;
	
	public float MaxArmor = 100.0f;
	public float CurArmor = 100.0f;
	
	public float RechargeDelay = 2.0f;
	public float RechargeRate = 1.5f;
	
	public float emptyFXSpeed = 1.5f;
	
	private GlowEffect glowFX;
	
	public bool Depleted { get; set; }
	private PlayerHealth _playerHealth;
	
	private void Awake()
	{
		_playerHealth = GameObject.FindWithTag("Player").GetComponent<PlayerHealth>();
		glowFX = Camera.main.GetComponent<GlowEffect>();
		
		_playerHealth.Armor = this;
	}
	
	// Use this for initialization
	void Start () {
		if (glowFX != null)
			glowFX.enabled = false;
		
		Depleted = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		ArmorBar.sliderValue = CurArmor / MaxArmor;
	}

	public void AdjustCurrentArmor(float amount)
	{
		CurArmor += amount;
		
		if (CurArmor > MaxArmor)
			CurArmor = MaxArmor;
		// Depletion needs the value to go below zero: 10 armor hit for -15 ends at 0 and depleted,
		// but a hit that leaves exactly 0 does not deplete it.
		if (CurArmor < 0)
		{
			if (!Depleted) 
			{
				StartCoroutine(PlayFX());
				ArmorEffect.EnableEffect();
				LevelStats.ArmorDepletedCounter++;
			}
			
			CurArmor = 0;
			
			Depleted = true; 
		}
	}
	
	public void Recharge()
	{
		if (Depleted)
			ArmorEffect.DisableEffect();
			
		// A Lerp toward CurArmor + RechargeRate by Time.deltaTime adds RechargeRate * deltaTime,
		// which is about 1.5 armor per second with the defaults.
		CurArmor = Mathf.Lerp(CurArmor, CurArmor + RechargeRate, Time.deltaTime);
		
		CurArmor = Mathf.Clamp(CurArmor, 0, MaxArmor);
		
		Depleted = false;
	}
	
	IEnumerator PlayFX()
	{
		if (glowFX == null)
			yield break;
		
		glowFX.enabled = true;
		
		glowFX.glowIntensity = 3f;
		glowFX.glowTint = Color.white;
		
		// Intensity and tint shrink by a fraction each frame until the glow falls under 0.01, and
		// then the effect is switched off.
		while (glowFX.glowIntensity > 0.01f)
		{
			glowFX.glowIntensity = Mathf.Lerp(glowFX.glowIntensity, 0f, Time.deltaTime * emptyFXSpeed);
			glowFX.glowTint = Color.Lerp(glowFX.glowTint, Color.black, Time.deltaTime * emptyFXSpeed);
			yield return null;
		}
		
		glowFX.glowIntensity = 0f;
		glowFX.enabled = false;
	}
	
	public void PlayArmorDepleted()
	{
		StartCoroutine(PlayFX());
	}
}
