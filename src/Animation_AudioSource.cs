/*
 * Plays the AudioSource's clip with PlayOneShot, so repeated calls overlap instead of restarting.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Animation_AudioSource : MonoBehaviour
{
	[SerializeField]private AudioSource AudioS;

	//　AudioClip再生
	private void AudioSource_Play()
	{
		AudioS.PlayOneShot(AudioS.clip);
	}
}
