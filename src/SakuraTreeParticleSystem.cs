/*
 * Holds one public reference to a particle system object and has no behaviour.
 */
using UnityEngine;

public class SakuraTreeParticleSystem : MonoBehaviour
{
    public GameObject sakuraParticleSystem;
}
