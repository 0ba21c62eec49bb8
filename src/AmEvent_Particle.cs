/*
 * Keeps a particle system stopped at load and lets other code start or stop it.
 */
using UnityEngine;

public class AmEvent_Particle : MonoBehaviour
{
	[SerializeField] private ParticleSystem ps;

    void Awake()
    {
		ps.Stop();
    }

	// Particle再生
	public void ParticlePlay()
	{
		ps.Play();
	}

	// Particle停止
	public void ParticleStop()
	{
		ps.Stop();
	}
}
