/*
 * Plays the AudioSource's own clip as a one-shot on every particle collision message.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class OnParticleCollision_PlaySound : MonoBehaviour {
	// AudioSourceを参照する
	[SerializeField]
	private AudioSource AudioS = null;
	void OnParticleCollision() {
		AudioS.PlayOneShot(AudioS.clip);
	}
}
