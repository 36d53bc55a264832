/*
 * Stops its particle system one second after every enable.
 */
using UnityEngine;

public class GameOverParticle : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("Disable", 1f);
    }

    void Disable()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
