using UnityEngine;

/// <summary>
/// Plays the flock's looping sound during a round.
/// </summary>
public class SheepSoundController : MonoBehaviour {

	private AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}

	public void StartSound () {
		audioSource.Play();
	}

	public void StopSound () {
		audioSource.Stop();
	}
}
