/*
 * Base enemy component that exposes its health script, hit flags, target and NavMeshAgent through
 * IEnemy. In Start each enemy adds itself to EnemyManager.Instance.EnemyList, and in OnDestroy it
 * removes itself. Every enable puts it back in the Spawn state. During GameOver, Update freezes
 * the body and halts the agent.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(EnemyHealth))]
[AddComponentMenu("-.- SCRIPTS -.-/EnemyController")]
public class EnemyController : MonoBehaviour, IEnemy
{

	public bool CanRespawn;
	private EnemyHealth healthScript;
	private bool hit;
	private bool meleeHit;

	public IEnemyWeapon ActiveWeapon { get; set; }

	public EnemyHealth HealthScript
	{
		get
		{
			return this.healthScript;
		}
		set
		{
			this.healthScript = value;
		}
	}

	public bool IsHit
	{
		get
		{
			return this.hit;
		}
		set
		{
			this.hit = value;
		}
	}

	public bool MeleeHit
	{
		get
		{
			return this.meleeHit;
		}
		set
		{
			this.meleeHit = value;
		}
	}

	/// <summary>
	/// Not assigned in this class. While it stays null, the GameOver freeze in Update is skipped.
	/// </summary>
	public NavMeshAgent Agent { get; set; }

	public GameObject GameObj
	{
		get
		{
			return base.gameObject;
		}
	}

	public EnemyController ControllerScript
	{
		get
		{
			return this;
		}
	}

	public Transform CurrentTarget
	{
		get
		{
			return this.currentTarget;
		}
		set
		{
			this.currentTarget = value;
		}
	}

	public EnemyController.EnemyState State;
	private Transform currentTarget;

	public virtual void Awake()
	{
		// RequireComponent guarantees an EnemyHealth exists on the object, so this lookup finds
		// one.
		this.healthScript = base.GetComponent<EnemyHealth>();
	}

	private void OnEnable()
	{
		// Runs on every enable, so an enemy that is re-enabled starts again in Spawn.
		this.State = EnemyController.EnemyState.Spawn;
	}

	private void Start()
	{
		// The Contains check keeps the list free of duplicate entries.
		if (!EnemyManager.Instance.EnemyList.Contains(this))
		{
			EnemyManager.Instance.EnemyList.Add(this);
		}
	}

	private void OnDestroy()
	{
		if (EnemyManager.Instance.EnemyList.Contains(this))
		{
			EnemyManager.Instance.EnemyList.Remove(this);
		}
	}

	public virtual void Update()
	{
		if (PlayerManager.State == GameState.GameOver && (this.Agent != null))
		{
			// A kinematic rigidbody stops physics from moving the enemy. The agent is enabled
			// first so that Stop and the zero velocity apply to it. This runs on every frame while
			// the game is over.
			base.rigidbody.isKinematic = true;
			this.Agent.enabled = true;
			this.Agent.Stop();
			this.Agent.velocity = Vector3.zero;
		}
	}

	public virtual void Spawn()
	{
	}

	public enum EnemyState
	{
		Wander,
		Follow,
		Move,
		Spawn,
		Attack,
		Hit
	}

}
