using UnityEngine;

/// <summary>
/// Plays sound effects for components that have no audio source of their own.
/// </summary>
public class SFXManager : SingletonBehaviour<SFXManager> {

	[Header("References")]
	public AudioSource audioSource;

	public static void Play(AudioClip clip)
	{
		Instance.audioSource.clip = clip;
		Instance.audioSource.Play();
	}

	protected override void OnInitialize() {
	}

	protected override void OnEnabling() {
	}

	protected override void OnDestroying() {
	}
}
