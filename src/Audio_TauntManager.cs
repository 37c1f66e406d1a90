/*
 * Plays random taunt clips through this object's single AudioSource. Other code calls the three
 * event methods, and each one needs a non-empty clip array, an idle source and a passing percent
 * roll, so a taunt never cuts off one that is already playing. If boring clips exist, Start
 * launches a coroutine that plays one when a check finds no change in kills, armor or health.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("-.- SCRIPTS -.-/Sound/PlayerTauntManager")]
public class Audio_TauntManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so the instance that woke most recently is the one other code reaches.
	/// </summary>
	public static Audio_TauntManager Instance;
	public AudioClip[] EnemyKilledClips;

	public AudioClip[] PlayerHitClips;

	public AudioClip[] HeadshotClips;

	public AudioClip[] BoringClips;

	public int EnemyKilledTauntChance = 20;

	public int PlayerHitTauntChance = 20;

	public int HeadshotTauntChance = 20;

	public int BoringTauntChance = 20;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		if (this.BoringClips != null && this.BoringClips.Length > 0)
		{
			base.StartCoroutine(this.PlayBoringTaunt());
		}
	}

	public void PlayEnemyKilled()
	{
		if (this.EnemyKilledClips == null || this.EnemyKilledClips.Length <= 0)
		{
			return;
		}
		if (base.audio.isPlaying)
		{
			return;
		}
		// Range(0, 101) yields 0 to 100. A chance of 20 therefore passes on 21 of 101 values,
		// about 20.8%, and a chance of 0 still passes on a roll of 0.
		if (UnityEngine.Random.Range(0, 101) <= this.EnemyKilledTauntChance)
		{
			base.audio.clip = this.EnemyKilledClips[UnityEngine.Random.Range(0, this.EnemyKilledClips.Length)];
			base.audio.Play();
		}
	}

	public void PlayPlayerHit()
	{
		if (this.PlayerHitClips == null || this.PlayerHitClips.Length <= 0)
		{
			return;
		}
		if (base.audio.isPlaying)
		{
			return;
		}
		if (UnityEngine.Random.Range(0, 101) <= this.PlayerHitTauntChance)
		{
			base.audio.clip = this.PlayerHitClips[UnityEngine.Random.Range(0, this.PlayerHitClips.Length)];
			base.audio.Play();
		}
	}

	public void PlayHeadshot()
	{
		if (this.HeadshotClips == null || this.HeadshotClips.Length <= 0)
		{
			return;
		}
		if (base.audio.isPlaying)
		{
			return;
		}
		if (UnityEngine.Random.Range(0, 101) <= this.HeadshotTauntChance)
		{
			base.audio.clip = this.HeadshotClips[UnityEngine.Random.Range(0, this.HeadshotClips.Length)];
			base.audio.Play();
		}
	}

	public IEnumerator PlayBoringTaunt()
	{
		// This snapshot is taken before the first wait, so the first check compares against the
		// state when the coroutine started.
		int lastKills = LevelStats.EnemiesKilled;
		float lastArmor = PlayerHealth.Instance.Armor.CurArmor;
		int lastHealth = PlayerHealth.Instance.curHealth;
		while (PlayerManager.State != GameState.GameOver)
		{
			// The check runs every 10 seconds against the values of the check before, and the loop
			// ends only once the state reaches GameOver.
			yield return new WaitForSeconds(10f);
			if (PlayerManager.State == GameState.Play && !base.audio.isPlaying && lastKills == LevelStats.EnemiesKilled && lastArmor == PlayerHealth.Instance.Armor.CurArmor && lastHealth == PlayerHealth.Instance.curHealth && UnityEngine.Random.Range(0, 101) <= this.BoringTauntChance)
			{
				base.audio.clip = this.BoringClips[UnityEngine.Random.Range(0, this.BoringClips.Length)];
				base.audio.Play();
			}
			// The snapshot is refreshed after every check, whether or not a clip played, so only a
			// full quiet interval can trigger a taunt.
			lastKills = LevelStats.EnemiesKilled;
			lastArmor = PlayerHealth.Instance.Armor.CurArmor;
			lastHealth = PlayerHealth.Instance.curHealth;
		}
		yield break;
	}

}
