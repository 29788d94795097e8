/*
 * Each public method starts playback of one of the two assigned particle systems.
 */
using UnityEngine;

public class ParticleSystemEmission : MonoBehaviour
{
    public ParticleSystem particle1;
    public ParticleSystem particle2;

    public void EmitGun1()
    {
        particle1.Play();
    }
    public void EmitGun2()
    {
        particle2.Play();
    }

}
