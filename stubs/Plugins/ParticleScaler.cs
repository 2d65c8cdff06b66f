// Stand-in for the ParticleScaler asset-store script (with the game's additions Start1 and setSize), not the script
// itself: scales the size, speed and gravity of the particle systems (and the legacy emitters' sizes) under its object
// from the scale they were last set to (at first 1, as authored) to particleScale.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
    float prevScale = 1f;

    /// <summary>Applies particleScale now.</summary>
    public void Start1()
    {
        if (particleScale <= 0 || particleScale == prevScale) return;
        float f = particleScale / prevScale;
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.startSize *= f;
            ps.startSpeed *= f;
            ps.gravityModifier *= f;
        }
        foreach (ParticleEmitter pe in GetComponentsInChildren<ParticleEmitter>(true))
        {
            pe.minSize *= f;
            pe.maxSize *= f;
        }
        prevScale = particleScale;
    }

    public void setSize(float size)
    {
        particleScale = size;
        Start1();
    }

    void Update()
    {
        Start1();
    }
}
