/*
 * Shows a particle system's renderer only while the system has live particles, checking every
 * frame in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DisableInactiveParticles : MonoBehaviour
{
    /// <summary>
    /// One slot is enough, since the count only needs to be above zero.
    /// </summary>
    ParticleSystem.Particle[] unused = new ParticleSystem.Particle[1];

    void Awake ()
    {
        GetComponent<ParticleSystemRenderer> ().enabled = false;
    }

    void LateUpdate ()
    {
        GetComponent<ParticleSystemRenderer> ().enabled = GetComponent<ParticleSystem> ().GetParticles (unused) > 0;
    }
}
