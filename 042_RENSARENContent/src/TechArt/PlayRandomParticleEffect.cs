/*
 * Fires bursts of particle system copies at random child anchor points, after random delays. Start
 * collects the anchors below AnchorPointsParent, switches the object off when the particle or the
 * anchors are missing, and fires the first burst. Update counts the delay down and fires the next
 * burst once it reaches zero.
 */
using UnityEngine;


namespace RENSAREN.Content.TechArt
{
    public class PlayRandomParticleEffect : MonoBehaviour
    {
        public ParticleSystem BaseParticle;

        public Transform AnchorPointsParent;


        // How many particles one "eruption" should be composed of
        public int ParticlesMin = 1;
        public int ParticlesMax = 2;
        // A "particle eruption" will occur every some seconds
        public float DelayMin = 1.0f;
        public float DelayMax = 10.0f;

        private float mNextSpawnTimer = 100;
        private Transform[] mAnchorPoints;
        private int mParticleSpawnCount = 1;


        void Start()
        {
            if (AnchorPointsParent != null)
            {
                Transform[] points = AnchorPointsParent.GetComponentsInChildren<Transform>();
                // GetComponentsInChildren includes the parent itself, which is skipped below, so
                // one slot fewer is needed.
                mAnchorPoints = new Transform[points.Length-1];

                int index = 0;
                foreach (Transform sourcePoint in points)
                {
                    if (sourcePoint != AnchorPointsParent)
                    {
                        mAnchorPoints[index++] = sourcePoint;
                    }
                }
            }

            if (BaseParticle == null || mAnchorPoints == null || mAnchorPoints.Length == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            
            SpawnParticles();
        }


        void SpawnParticles()
        {
            // Adding 1 makes ParticlesMax reachable, because integer Random.Range excludes the
            // top; min 1 and max 2 give one or two copies.
            mParticleSpawnCount = Random.Range(ParticlesMin, ParticlesMax+1);
            for (int i = 0; i < mParticleSpawnCount; ++i)
            {
                int select = Random.Range(0, mAnchorPoints.Length);
                ParticleSystem particle = Instantiate(BaseParticle, mAnchorPoints[select].position, mAnchorPoints[select].rotation);
                // Copies are parented to this object and destroyed three seconds after they start.
                particle.transform.parent = transform;
                particle.Play();

                Destroy(particle.gameObject, 3);
            }

            SetNextSpawnTimer();
        }

        void SetNextSpawnTimer()
        {
            mNextSpawnTimer = Random.Range(DelayMin, DelayMax);
        }

        void Update ()
        {
            if (mNextSpawnTimer <= 0)
                SpawnParticles();
            // The timer is lowered after the check, so a burst fires on the frame after the timer
            // has dropped to zero or below.
            mNextSpawnTimer -= Time.deltaTime;
        }
    }
}
