/*
 * Plays gameplay sound effects as one-shots on a single serialized AudioSource and keeps its
 * volume in step with the sound option. SingletonAwake subscribes to OptionsService.onSoundChanged
 * and SingletonDestroy unsubscribes, while Start applies the stored setting once. The source is
 * therefore muted or unmuted both at launch and whenever the option changes. Each public method
 * looks up a clip, or a set of clips, in GameController.settings.sounds and hands it to a Play
 * overload that skips null or empty entries.
 */
using UnityEngine;
using System;

public class AudioController : SingletonBehaviour<AudioController>
{
	#region references
	[SerializeField]
	private AudioSource playerSFX;
	#endregion

	#region audio
	/// <summary>
	/// Muting sets the volume to 0 instead of stopping playback, so one-shots still play silently
	/// while sound is disabled.
	/// </summary>
	private void EnableSound(bool soundEnabled)
	{
		playerSFX.volume = soundEnabled ? 1 : 0;
	}

	private void Play(AudioSource source, AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}

		source.PlayOneShot(clip);
	}
	#endregion

	#region life cycle
	protected override void SingletonAwake()
	{
		OptionsService.onSoundChanged += OptionsService_onSoundChanged;
	}

	protected override void SingletonDestroy()
	{
		OptionsService.onSoundChanged -= OptionsService_onSoundChanged;
	}

	/// <summary>
	/// Applies the saved setting once; later changes arrive through the onSoundChanged handler.
	/// </summary>
	private void Start()
	{
		EnableSound(OptionsService.GetSound());
	}
	#endregion

	#region event handlers
	void OptionsService_onSoundChanged(bool soundEnabled)
	{
		EnableSound(soundEnabled);
	}
	#endregion

	#region effects
	/// <summary>
	/// Picks one clip at random. The int overload of Range excludes its upper bound, so with 3
	/// clips the index is 0, 1 or 2. A null or empty array plays nothing, and a null entry is
	/// skipped by the single-clip overload.
	/// </summary>
	private void Play(AudioSource source, AudioClip[] clips)
	{
		if (clips == null || clips.Length == 0)
		{
			return;
		}

		Play(source, clips[UnityEngine.Random.Range(0, clips.Length)]);
	}
	#endregion

	#region public api
	/// <summary>
	/// Which Play overload runs depends on the declared type of each sounds field, single clip or
	/// array.
	/// </summary>
	public void CoinCollect()
	{
		Play(playerSFX, GameController.settings.sounds.coinCollect);
	}

	public void Powerup()
	{
		Play(playerSFX, GameController.settings.sounds.powerup);
	}

	public void Coinsplosion()
	{
		Play(playerSFX, GameController.settings.sounds.coinsplosion);
	}

	public void PlayerShoot()
	{
		Play(playerSFX, GameController.settings.sounds.playerShoot);
	}

	public void PlayerShootHeavy()
	{
		Play(playerSFX, GameController.settings.sounds.playerShootHeavy);
	}

	public void InvaderShoot()
	{
		Play(playerSFX, GameController.settings.sounds.invaderShoot);
	}

	public void InvaderShootHeavy()
	{
		Play(playerSFX, GameController.settings.sounds.invaderShootHeavy);
	}

	public void InvaderExplosion()
	{
		Play(playerSFX, GameController.settings.sounds.invaderExplosion);
	}

	public void PlayerHit()
	{
		Play(playerSFX, GameController.settings.sounds.playerHit);
	}

	public void PlayerExplosion()
	{
		Play(playerSFX, GameController.settings.sounds.playerExplosion);
	}

	public void Impact()
	{
		Play(playerSFX, GameController.settings.sounds.impact);
	}

	public void Unlock()
	{
		Play(playerSFX, GameController.settings.sounds.unlock);
	}

	public void UnlockMiss()
	{
		Play(playerSFX, GameController.settings.sounds.unlockMiss);
	}

	public void SecretComplete()
	{
		Play(playerSFX, GameController.settings.sounds.secretComplete);
	}

	public void SecretProgress()
	{
		Play(playerSFX, GameController.settings.sounds.secretProgress);
	}

	#endregion
}
