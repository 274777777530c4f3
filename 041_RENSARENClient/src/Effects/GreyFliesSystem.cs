using UnityEngine;

namespace RENSAREN.Client.Effects
{
    /// <summary>
    /// Swarm of the GreyFly children below this object, e.g. over a corpse. It stays off until
    /// enabled; while enabled it moves every fly each frame and gives a fly a new target near this
    /// object once it has come close to the old one.
    /// </summary>
    public class GreyFliesSystem : MonoBehaviour
    {
        public float radius = 0.5f;
        public float targetReachedDistance = 0.05f;
        [GreyMinMaxSlider(0f, 5f)]
        public Vector2 forwardSpeed = new Vector2(0.5f, 1.5f);
        [GreyMinMaxSlider(0f, 20f)]
        public Vector2 angularSpeed = new Vector2(4f, 8f);

        private GreyFly[] mFlies = new GreyFly[0];

        void OnEnable()
        {
            // Inactive flies are included, since the swarm is hidden until the system is enabled.
            mFlies = GetComponentsInChildren<GreyFly>(true);
            foreach (var fly in mFlies)
            {
                fly.forwardSpeed = Random.Range(forwardSpeed.x, forwardSpeed.y);
                fly.angularSpeed = Random.Range(angularSpeed.x, angularSpeed.y);
                fly.targetPosition = NextTarget();
                fly.gameObject.SetActive(true);
            }
        }

        void OnDisable()
        {
            foreach (var fly in mFlies)
            {
                fly.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            foreach (var fly in mFlies)
            {
                if (Vector3.Distance(fly.transform.position, fly.targetPosition) < targetReachedDistance)
                {
                    fly.targetPosition = NextTarget();
                }
                fly.UpdateMove();
            }
        }

        private Vector3 NextTarget()
        {
            return transform.position + Random.insideUnitSphere * radius;
        }
    }
}
