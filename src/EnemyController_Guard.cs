/*
 * Drives a guard enemy through a delegate-based state machine. Each state is a pair of methods: an
 * EnterState_ method that configures the steering scripts, and a per-frame method that Update
 * calls through stateMethod. A transition stores the next EnterState_ method in stateMethod, so it
 * runs on the following frame. Respawn goes through a delayed Invoke and a spawner from
 * EnemySpawnManager. After that, the guard wanders, follows the player, or walks to the nearest
 * TargetObjectiveHealth, switching to attack, hit or follow states based on vision, hearing and
 * health flags.
 */
using UnityEngine;

using System.Collections.Generic;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class EnemyController_Guard: EnemyController
{
	/// <summary>
	/// Rebuilt in Start from every TargetObjectiveHealth in the scene, so values assigned in the
	/// inspector are replaced.
	/// </summary>
	public List<Transform> Targets;
	public EnemyState DefaultState;
	
	/// <summary>
	/// Where the follow and move states steer. It is refreshed from the player's actual position
	/// whenever the guard sees the player, is hit, or recovers from a hit.
	/// </summary>
	private Vector3 LastKnownPlayerPosition;
	
	public float AttackDistance = 2f;
	public float TargetAttackDistance = 5f;
	
	public float RespawnDelay = 5f;
	
	private EnemySteering_MoveToPos moveScript;
	private EnemySteering_Wander wanderScript;
	private Enemy_Sensor_Vision visionScript;
	private Enemy_Sensor_Hearing hearingScript;
	
	private PlayerManager playerManager;
	
	/// <summary>
	/// Non-null only from a successful EnterState_Spawn until ExitState_Spawn, or until OnDisable
	/// notifies it.
	/// </summary>
	private EnemySpawner activeSpawner;
	
	private LayerMask shootingConeMask;
	private float shootingConeUpdateTimer;
	private float startWanderDistance = 20f;
	private float shootingConeUpdateRate = 0.3f;
		
	delegate void FState();
	/// <summary>
	/// Holds either an Enter method, which runs once and replaces itself, or a per-frame state
	/// method.
	/// </summary>
	private FState stateMethod;
	
	private Transform _myTransform;
	
	public override void Awake(){
		base.Awake();
		
		if (!Agent)
			Agent = GetComponent<NavMeshAgent>();
		if (!moveScript)
			moveScript = GetComponent<EnemySteering_MoveToPos>();
		if (!wanderScript)
			wanderScript = GetComponent<EnemySteering_Wander>();
		if (!visionScript)
			visionScript = GetComponent<Enemy_Sensor_Vision>();
		if (!hearingScript)
			hearingScript = GetComponent<Enemy_Sensor_Hearing>();
		if (!playerManager)
			playerManager = GameObject.FindWithTag("Player").GetComponent<PlayerManager>();
		
		_myTransform = transform;
	}
	
	private void Start()
	{
		// Subscribes before the object is deactivated, so the respawn event can bring the guard
		// back in later.
		HealthScript.onEnemyRespawn += Spawn;
		
		activeSpawner = null;
		GameObj.SetActive(false);
		// The shooting cone linecast is blocked only by objects on the guard's own layer.
		shootingConeMask = 1 << GameObj.layer;
		
		TargetObjectiveHealth[] targets = (TargetObjectiveHealth[])FindObjectsOfType(typeof(TargetObjectiveHealth));
		Targets = new List<Transform>();
		if(targets != null && targets.Length > 0){
			foreach(TargetObjectiveHealth target in targets){
				
				Targets.Add(target.transform);
			}
		}
		
		if(Targets != null && Targets.Count > 0){
			moveScript.Target = FindClosestTarget().position;
		}
	}
	
	/// <summary>
	/// Puts the agent back in control with a kinematic body, so a guard disabled mid-knockback
	/// comes back navmesh-driven. It also releases any spawner it was still walking out of.
	/// </summary>
	private void OnDisable()
	{
		MeleeHit = false;
			
		Agent.enabled = true;
		rigidbody.isKinematic = true;
		Agent.updatePosition = true;
		Agent.updateRotation = true;
		rigidbody.isKinematic = true;
		if (activeSpawner != null)
			activeSpawner.OnSpawn();
	}
	
	private void OnDestroy()
	{
		HealthScript.onEnemyRespawn -= Spawn;	
	}

	/// <summary>
	/// States only advance while the round is in the Play state; otherwise the guard freezes in
	/// its current state.
	/// </summary>
	public override void Update()
	{
		base.Update();
		
		if (PlayerManager.State != GameState.Play)
			return;
		
		stateMethod();
	}

	public override void Spawn()
	{
		// When CanRespawn is false the request is dropped, which also ends the retry loop in
		// EnterState_Spawn.
		if(!CanRespawn) return;
		
		// The IsInvoking check collapses repeated requests into one pending respawn, RespawnDelay
		// (5 s by default) away.
		if (!IsInvoking("SetStateToSpawn"))
			Invoke("SetStateToSpawn", RespawnDelay);
	}
	
	private void SetStateToSpawn()
	{
		stateMethod = EnterState_Spawn;
		stateMethod();
	}
	
	/// <summary>
	/// Any DefaultState other than Follow, Wander or Move maps to EnterState_Spawn.
	/// </summary>
	private FState GetDefaultState()
	{
		if (DefaultState == EnemyState.Follow)
			return EnterState_FollowPlayer;
		else if (DefaultState == EnemyState.Wander)
			return EnterState_Wander;
		else if (DefaultState == EnemyState.Move)
			return EnterState_Move;
		else
			return EnterState_Spawn;
	}
	
	private void SetDefaultState()
	{
		// Used as the exit target of the spawn state, so leaving the spawn takes three frames:
		// this method, then the chosen Enter method, then its per-frame state.
		stateMethod = GetDefaultState();
	}
	
	#region Wander
	
	private void EnterState_Wander()
	{
		State = EnemyState.Wander;
		stateMethod = State_Wander;
		moveScript.enabled = false;
		wanderScript.enabled = true;
	}
	
	/// <summary>
	/// Each check below overwrites stateMethod, so the last one that fires wins. For example, a
	/// guard that both sees the player and hears a noise ends up in Move, and a critical hit
	/// overrides both.
	/// </summary>
	private void State_Wander()
	{
		wanderScript.Wander();
		if (visionScript.TargetVisible || HealthScript.IsHit)
		{
			LastKnownPlayerPosition = playerManager.transform.position;
			hearingScript.NotifyEnemies(LastKnownPlayerPosition);
			if (Vector3.Distance(LastKnownPlayerPosition, _myTransform.position) <= AttackDistance)
				ExitState_Wander(EnterState_AttackPlayer);
			else
				ExitState_Wander(EnterState_FollowPlayer);
		}
		if (hearingScript.TargetHeard)
		{
			ExitState_Wander(EnterState_Move);
		}
		if (HealthScript.IsCriticalHit)
		{
			ExitState_Wander(EnterState_Hit);
		}
	}
	
	private void ExitState_Wander(FState targetState)
	{
		wanderScript.CancelNavigationRequest();
		stateMethod = targetState;
	}
	#endregion
	
	#region Following
	
	private void EnterState_FollowPlayer()
	{
		State = EnemyState.Follow;
		stateMethod = State_FollowPlayer;
		moveScript.CancelNavigationRequest();
		wanderScript.enabled = false;
		moveScript.enabled = true;
		moveScript.Target = LastKnownPlayerPosition;
		CurrentTarget = playerManager.transform;
	}
	
	private void State_FollowPlayer()
	{
		moveScript.MoveToTarget();
		if (visionScript.TargetVisible || HealthScript.IsHit)
		{
			LastKnownPlayerPosition = playerManager.transform.position;
			moveScript.Target = LastKnownPlayerPosition;
		}
		if (HealthScript.IsCriticalHit)
		{
			ExitState_FollowPlayer(EnterState_Hit);
		}
		// Measured against the steering target, not the player. When the guard reaches the last
		// known spot and the player is out of sight, it either goes back to wandering or
		// re-targets the player's current position.
		if (Vector3.Distance(moveScript.Target, _myTransform.position) <= AttackDistance)
		{
			if (!visionScript.TargetVisible)
			{
				hearingScript.TargetHeard = false;
				if (DefaultState == EnemyState.Wander)
				{
					ExitState_FollowPlayer(EnterState_Wander);
					
				}
				else
				{
					LastKnownPlayerPosition = playerManager.transform.position;
					moveScript.Target = LastKnownPlayerPosition;
				}
				
			}
			else
				ExitState_FollowPlayer(EnterState_AttackPlayer);
		}
	}
	
	private void ExitState_FollowPlayer(FState targetState)
	{
		moveScript.CancelNavigationRequest();
		stateMethod = targetState;
	}
	
	#endregion
	
	#region Move To
	
	private void EnterState_Move()
	{
		State = EnemyState.Move;
		stateMethod = State_Move;
		moveScript.CancelNavigationRequest();
		wanderScript.enabled = false;
		moveScript.enabled = true;
		
		// With no objectives in the scene, the guard falls back to chasing the player.
		if(Targets != null && Targets.Count > 0){
			moveScript.Target = FindClosestTarget().position;
		} else {
			ExitState_Move(EnterState_FollowPlayer);
		}
		
	}
	
	private void State_Move()
	{
		moveScript.MoveToTarget();
		if (HealthScript.IsHit)
		{
			LastKnownPlayerPosition = playerManager.transform.position;
			ExitState_Move(EnterState_FollowPlayer);
		}
		if (HealthScript.IsCriticalHit)
		{
			ExitState_Move(EnterState_Hit);
		}
		// Only breaks off for the player when the player is nearer than the objective.
		if (visionScript.TargetVisible && (Vector3.Distance(_myTransform.position, moveScript.Target) > Vector3.Distance(_myTransform.position, playerManager.transform.position)))
		{
			LastKnownPlayerPosition = playerManager.transform.position;
			ExitState_Move(EnterState_FollowPlayer);
		}
		// This check comes last, so it overrides the follow transition. A guard 4 units from its
		// objective that sees the player 3 units away still switches to AttackTarget, because 4 is
		// within TargetAttackDistance (5).
		if(Vector3.Distance(_myTransform.position, moveScript.Target) <= TargetAttackDistance){
			ExitState_Move(EnterState_AttackTarget);
		}
	}
	
	private void ExitState_Move(FState targetState)
	{
		moveScript.CancelNavigationRequest();
		stateMethod = targetState;
	}
	#endregion
	
	#region AttackPlayer
	
	private void EnterState_AttackPlayer()
	{
		State = EnemyState.Attack;
		stateMethod = State_AttackPlayer;
		moveScript.CancelNavigationRequest();
		wanderScript.enabled = false;
		moveScript.enabled = false;
		CurrentTarget = playerManager.transform;
		ActiveWeapon.ResetSpread();
	}
	
	private void State_AttackPlayer()
	{
		// The transitions below can overwrite this one in the same frame, because the method does
		// not return after it.
		if(HealthScript.IsCriticalHit){
			ExitState_AttackPlayer(EnterState_Hit);
		}
		
		Quaternion rotation = Quaternion.LookRotation(playerManager.transform.position - _myTransform.position);
		// A slerp factor of 8 × deltaTime turns the guard about 13% of the remaining angle per
		// frame at 60 fps.
		transform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, 8f * Time.deltaTime);
		if ((Vector3.Distance(playerManager.transform.position, _myTransform.position) > AttackDistance))
			ExitState_AttackPlayer(EnterState_Move);
		if (!visionScript.TargetVisible)
			ExitState_AttackPlayer(EnterState_Move);
		else
			ActiveWeapon.FireWeapon();
		// Sets a sidestep position when the periodic linecast to the player is blocked.
		if (CheckShootingCone())
		{
			MoveToFirePosition();
		}
	}
	
	private void ExitState_AttackPlayer(FState targetState)
	{
		stateMethod = targetState;
	}
	
	#endregion
	
	//Added attack state for guard facing the target paths instead of police
	#region AttackTarget
	
	private void EnterState_AttackTarget()
	{
		State = EnemyState.Attack;
		stateMethod = State_AttackTarget;
		moveScript.CancelNavigationRequest();
		wanderScript.enabled = false;
		moveScript.enabled = false;
	}
	
	/// <summary>
	/// Seeing the player or being hit pulls the guard off the objective to follow the player; a
	/// critical hit staggers it instead.
	/// </summary>
	private void State_AttackTarget()
	{
		if(HealthScript.IsCriticalHit){
			ExitState_AttackTarget(EnterState_Hit);
		}
		
		else if (visionScript.TargetVisible || HealthScript.IsHit){
			LastKnownPlayerPosition = playerManager.transform.position;
			ExitState_AttackTarget(EnterState_FollowPlayer);
		}
		
		// Aims at CurrentTarget, which FindClosestTarget set when the move state began. The guard
		// keeps firing even on the frame it decides to leave.
		Quaternion rotation = Quaternion.LookRotation(CurrentTarget.position - _myTransform.position);
		transform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, 8f * Time.deltaTime);
		ActiveWeapon.FireWeapon();
	}
	
	private void ExitState_AttackTarget(FState targetState)
	{
		stateMethod = targetState;
	}
	
	#endregion
	
	
	
	private void EnterState_Hit()
	{
		State = EnemyState.Hit;
		stateMethod = State_Hit;
		wanderScript.enabled = false;
		moveScript.enabled = false;
		
		Agent.Stop();
	}
	
	private void State_Hit()
	{
		if (!MeleeHit)
		{
			// After a normal hit with a force of at least 7, the guard slides along the force
			// direction at 3 units per second through the agent, so it stays on the navmesh.
			if (HealthScript.HitForce.magnitude >= 7f)	
				Agent.Move(HealthScript.HitForce.normalized * 3f * Time.deltaTime);
		}
		else
		{
			// The isKinematic check makes the hand-off to physics happen once per melee hit: the
			// agent is switched off and a single explosion force from the player's position
			// launches the body.
			if (rigidbody.isKinematic){
				Agent.enabled = false;
				rigidbody.isKinematic = false;
				Agent.updatePosition = false;
				Agent.updateRotation = false;
				rigidbody.AddExplosionForce(3500f, playerManager.transform.position, 200f, 0.3f);
			}
		}
		
		// The guard stays in this state until the health script clears IsHit, then heads back
		// toward its objective.
		if (!HealthScript.IsHit){
			LastKnownPlayerPosition = playerManager.transform.position;
			ExitState_Hit(EnterState_Move);
		}
	}
	
	/// <summary>
	/// Undoes the physics hand-off from State_Hit so navigation drives the body again.
	/// </summary>
	private void ExitState_Hit(FState targetState)
	{
		MeleeHit = false;
		Agent.enabled = true;
		Agent.updatePosition = true;
		Agent.updateRotation = true;
		rigidbody.isKinematic = true;
		stateMethod = targetState;
	}
	
	private void EnterState_Spawn()
	{
		State = EnemyState.Spawn;
		
		// Avoidance is turned off while the guard walks out of the spawner and restored in
		// ExitState_Spawn.
		Agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
		activeSpawner = EnemySpawnManager.Instance.RequestRespawn();
		if (activeSpawner == null) {
			// Asks again after RespawnDelay.
			Debug.Log(_myTransform.name + " no spawner found! t: " + Time.time);
			Spawn();
			return;
		}
		_myTransform.position = activeSpawner.transform.position;
		GameObj.SetActive(true);
		HealthScript.IsHit = false;
		HealthScript.IsCriticalHit = false;
		HealthScript.CurHealth = HealthScript.MaxHealth;
		wanderScript.enabled = false;
		moveScript.enabled = true;
		moveScript.CancelNavigationRequest();
		moveScript.Target = activeSpawner.MoveTarget.position;
		// Faces the guard toward the spawner's exit point straight away, instead of turning while
		// it walks.
		Quaternion rotation = Quaternion.LookRotation(moveScript.Target - _myTransform.position);
		_myTransform.rotation = rotation;
		stateMethod = State_Spawn;
	}
	
	private void State_Spawn()
	{
		moveScript.MoveToTarget();

		// Within 1 unit of the exit point the spawner is released.
		if (Vector3.Distance(Agent.transform.position, activeSpawner.MoveTarget.position) < 1f){
			ExitState_Spawn(SetDefaultState);
		}
	}
	
	private void ExitState_Spawn(FState targetState)
	{
		activeSpawner.OnSpawn();
		activeSpawner = null;
		Agent.obstacleAvoidanceType = ObstacleAvoidanceType.MedQualityObstacleAvoidance;
		stateMethod = targetState;
	}
	
	/// <summary>
	/// Runs the linecast at most once every shootingConeUpdateRate seconds. It returns true only on
	/// the frame a check hits something on the guard's layer, so at 60 fps that is roughly one
	/// frame in 18. On the frame of a check the timer is reset and not decremented.
	/// </summary>
	private bool CheckShootingCone()
	{
		if (shootingConeUpdateTimer <= 0f)
		{
			shootingConeUpdateTimer = shootingConeUpdateRate;
			if (Physics.Linecast(_myTransform.position, playerManager.transform.position, shootingConeMask))
				return true;
		}
		shootingConeUpdateTimer -= Time.deltaTime;
		return false;
	}
	
	/// <summary>
	/// Tries a 4-unit step to the right, then to the left, when that side is clear for 4 units. If
	/// both sides are blocked, it steps 2 units forward.
	/// </summary>
	private void MoveToFirePosition()
	{
		Ray rightRay = new Ray(_myTransform.position, _myTransform.right);
		Ray leftRay = new Ray(_myTransform.position, -_myTransform.right);
		RaycastHit rightHit, leftHit;
		
		if (!Physics.Raycast(rightRay, out rightHit, 4f))
		{
			moveScript.Target = _myTransform.position + _myTransform.right * 4f;
		}
		else if (!Physics.Raycast(leftRay, out leftHit, 4f))
		{
			moveScript.Target = _myTransform.position - _myTransform.right * 4f;
		}
		else
		{
			moveScript.Target = _myTransform.position + _myTransform.forward * 2f;
		}
	}
	
	/// <summary>
	/// Also sets CurrentTarget as a side effect. With no objectives it points CurrentTarget at the
	/// player but returns null, and with exactly one it returns that one without measuring.
	/// </summary>
	public Transform FindClosestTarget()
    {
        Transform target = (Targets != null && Targets.Count > 0) ? Targets[0] : null;
		if(Targets != null && Targets.Count == 1){
			CurrentTarget = target;
			return target;
		}
		if(Targets == null || Targets.Count == 0){
			CurrentTarget = playerManager.transform;
			return target;
		}
		
        // A linear scan that starts from the first entry and keeps whichever transform is strictly
        // closer, so on equal distances the earlier entry wins.
        foreach (Transform t in Targets)
        {
            if (Vector3.Distance(_myTransform.position, t.position) < Vector3.Distance(_myTransform.position, target.position))
            {
                target = t;
					
            }
        }
		CurrentTarget = target;
        return target;		
	}
}
