/*
 * Drives a legacy particle emitter as an expanding ring. Each frame, every particle is placed on a
 * circle whose radius grows with time, and its size and energy are set from progress; the object
 * deactivates itself near the end. OnEnable resets the radius and precomputes per-particle random
 * sizes. LateUpdate then reads the particles, rewrites them and writes them back.
 */
using UnityEngine;

public class CustomParticles_Wave : MonoBehaviour
{
    public float spreadSpeed = 1.0f;
    public float LiveRange = 10.0f;
    public float StartSize = 2.0f;
    public float EndSize = 2.0f;
    public string MaterialAttribute = "_Cutoff";
    public float randomSizeMin = 1.0f;
    public float randomSizeMax = 1.0f;

    public bool randomRotOffset;
    public float rotationOffset;

    private float[] randomSize;
    private float rotOffset;
    private float spread;
    private Material mat;

    void OnEnable()
    {
        mat = GetComponent<ParticleRenderer>().sharedMaterial;
        spread = 0.0f;

        if(randomRotOffset)
        {
            rotOffset = Random.value*rotationOffset;
        }
        else
        {
            rotOffset = rotationOffset;
        }

        // One random extra size for each possible particle, indexed by particle slot, so a
        // particle keeps the same size across frames.
        randomSize = new float[(int)particleEmitter.maxEmission];

        for (int i = 0; i < particleEmitter.maxEmission; i++) 
        {
            randomSize[i] = randomSizeMin + Random.value*(randomSizeMax - randomSizeMin);
        }
    }

    void LateUpdate()
    {
        var ps = particleEmitter.particles;
        
        if (ps.Length > 0)
        {
            spread += Time.deltaTime*spreadSpeed;

            // Degrees between neighbouring particles, by integer division: 8 particles give 45 and
            // 7 give 51.
            var partAmount = 360/(ps.Length);

            // Progress from 0 toward 1. With spreadSpeed 1 and LiveRange 10, step reaches 0.5
            // after five seconds; it drives size, energy and the material value.
            float step = spread/LiveRange;       
            var deltaSize = StartSize + step*(EndSize - StartSize);

            for (var i = 0; i < ps.Length; i++)
            {
                var nw = AngleToV2(rotOffset + partAmount*i);

                ps[i].position = new Vector3(nw.x, 0, nw.y)*spread;
                ps[i].rotation = rotOffset + (partAmount*i - 45);
                ps[i].size = randomSize[i] + deltaSize;
                ps[i].energy = 1.0f - step;                
            }

            if(MaterialAttribute.Length >= 0)
                mat.SetFloat(MaterialAttribute,step);

            // Deactivating at 90% progress means the ring never reaches LiveRange; OnEnable
            // restarts it from zero.
            if(spread/LiveRange >= 0.9)
            {
                gameObject.SetActive(false);
            }

            particleEmitter.particles = ps;
        }
    }

    public Vector2 AngleToV2(float angle)
    {
        return new Vector2()
        {
            x = Mathf.Cos((Mathf.PI/180)*angle),
            y = Mathf.Sin((Mathf.PI/180)*angle)
        };
    }
}
