/*
 * Tracks the player's health, sends damage to armor first and runs the death sequence.
 * AdjustCurrentHealth records each hit and raises HitEvent. Update lets armor recharge only after
 * RechargeDelay seconds pass without a hit. When health falls below zero, Kill clears targeting,
 * spawns the ragdoll and switches to the death camera. It then shows the revive menu or schedules
 * EnterGameOver, which raises onDeath and opens the game over menu.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	
	
	public static PlayerHealth Instance;
	
	public TP_Controller controller;
	
	public int curHealth;
	public int maxHealth;
	public Vector3 HitPosition { get; set; }
	public Vector3 HitDirection { get; set; }
	public Vector3 KillerPosition { get; set; }
	public IEnemyWeapon AttackerWeapon { get; set; }
	public int LastHitAmount { get; set; }
	
	public UISlider healthBar;
	public UISprite YouDied;

	public Transform Mesh;
	public Transform boneMeshParent;
	public RagdollController Ragdoll;

	public Camera MainCam;
	public Player_DeathCamera deathCamera;
	public PlayerArmor Armor;
	public PlayerManager ManagerScript;
	public HUD_RevivePlayer ReviveScript;
	
	public Material PlayerMaterial;
	
	public event EventHandler HitEvent;
	public event EventHandler onDeath;
	
	
	private bool isHit;
	public bool SpawnPlaneRunning 
	{
		get {return isSpawnPlaneRunning;}
	}
	private bool isSpawnPlaneRunning;
	public bool IsHit
	{
		get {return isHit;}
		set {isHit = value;}
	}
	
	private Color healthColor;
	private bool fadingHitColor = false;
	private Transform myTransform;
	
	private Transform deathCamTarget;
	private AudioListener MainCamAudio;
	private AudioListener DeathCamAudio;
	
	private Targeting targetingScript;
	
	void Awake()
	{
		Instance = this;
		
		MainCamAudio = gameObject.GetComponent<AudioListener>();
		targetingScript = GetComponent<Targeting>();
		
		if (!Armor)
			Armor = GetComponent<PlayerArmor>();
		if (!ManagerScript)
			ManagerScript = GetComponent<PlayerManager>();
		if (!MainCam)
			MainCam = Camera.main;
	}
	
	// Use this for initialization
	void Start () {
		YouDied.enabled = false;
		
		// Scaled by rank once at start, so a maxHealth of 100 at rank 2 becomes 300.
		maxHealth = maxHealth * (1 + ManagerScript.rank);
		curHealth = maxHealth;
		
		myTransform = transform;
		
		healthColor = new Color(1.0f / 10.0f, 1.0f, 0.0f, 1.0f / 2.0f);
		
		deathCamera.DisableCamera();
	}
	
	// Update is called once per frame
	void Update () {
		healthBar.sliderValue = (float)curHealth / (float)maxHealth;
		
		if (Armor.CurArmor < Armor.MaxArmor && !isHit) 
		{
			Armor.Recharge();
		}
		
		//if player gets hit, reset the armor timer if he doesn't get hit again
		if (isHit)
		{
			// The reset is scheduled here and cancelled on every new hit, so armor recharge waits
			// RechargeDelay seconds after the latest hit.
			if (!IsInvoking("ResetIsHit"))
				Invoke("ResetIsHit", Armor.RechargeDelay);
		}
	}
	
	public virtual void AdjustCurrentHealth(int amount)
	{
		Audio_TauntManager.Instance.PlayPlayerHit();
		
		// While armor holds, the whole amount goes to armor; any part of a hit beyond the
		// remaining armor does not reach health.
		if (Armor.Depleted)
			curHealth += amount;
		else
			Armor.AdjustCurrentArmor(amount);
		
		if (amount < 0)
		{
			isHit = true;
			
			// Stored before OnHit, so HitEvent handlers such as the reflect armor effect read the
			// current hit.
			LastHitAmount = amount;
			
			OnHit();
			
			if (IsInvoking("ResetIsHit"))
				CancelInvoke("ResetIsHit");
		}
		
		if (curHealth > maxHealth)
			curHealth = maxHealth;
		// Death comes only when health drops below zero; at exactly 0 the player is still alive.
		if (curHealth < 0)
		{
			curHealth = 0;
			Kill();
		}
	}
	
	private void Kill()
	{
		Kill(5.0f);
	}
	
	public virtual void Kill(float gameOverDelay)
	{
		targetingScript.TargetEnemy= null; //clear target immediately
		targetingScript.targetTransform = null;
		
		targetingScript.TargetEnemyList.Clear();
		
		SpawnRagdoll();
		PlayerManager.State = GameState.GameOver;
		
		YouDied.enabled = true;
		
		//disable all ingame HUD
		foreach(var i in HUD_IngameAnchor.anchorList)
			i.DisableAnchor();
			
		if (ReviveScript != null)
			ReviveScript.ShowReviveMenu();
		else if (!IsInvoking("EnterGameOver"))
			Invoke("EnterGameOver", gameOverDelay);
	}
	
	public virtual void SpawnRagdoll()
	{
		if (Ragdoll != null)
		{
			Ragdoll.transform.position = transform.position;
			Ragdoll.transform.rotation = transform.rotation;
			Ragdoll.CopyTransformsRecursive(boneMeshParent, Ragdoll.modelMesh, controller.controller.velocity);
			
			Ragdoll.EnableRagdoll();
			
			// The push points up and along the line from the killer's position to the hit
			// position.
			Ragdoll.SetForceAtPos(myTransform.position, myTransform.up + (HitPosition - KillerPosition).normalized);
		}
		
		//disable all my controls
		gameObject.SetActive(false);
		
		//do watch a movie camera
	    deathCamera.EnableCamera(Camera.main.transform);
		if (Ragdoll != null)
			deathCamera.target = Ragdoll.transform;
	}
	
	private void ResetLevel()
	{
		Application.LoadLevel( Application.loadedLevel );
	}
	
	public virtual void EnterGameOver()
	{	
		OnDeath();

		YouDied.enabled = false;
	
		GameOver_Menu.Instance.ShowMenu();
	}
	
	private void ResetIsHit() { isHit = false; }
	
	
	protected void OnHit()
	{
		if (HitEvent != null)
			HitEvent();
	}
	
	protected void OnDeath()
	{
		if (onDeath != null)
			onDeath();
	}
	
	
}
