/*
 * Pushes rigidbodies with a single impulse each time the component is enabled: either every
 * Rigidbody that GetComponentsInChildren finds under this transform, this object included, or only
 * the one on this object. Each body gets Force, or, when ApplyRandomForce is set, a vector whose
 * components are each drawn between Force and RandomForce; a warning is logged if no body was
 * pushed.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class AddForceToRigidbody : MonoBehaviour
    {
        public bool ApplyRandomForce;
        public bool ApplyToAllChildren;
        public Vector3 Force;
        bool mDone;
        public Vector3 RandomForce;

        // Use this for initialization
        void OnEnable()
        {
            if (ApplyToAllChildren)
            {
                foreach (var rigidbody in transform.GetComponentsInChildren<Rigidbody>())
                {
                    // The random draw happens inside the loop, so each child body gets its own
                    // vector rather than one shared value.
                    Vector3 f = ApplyRandomForce ? GetRandomForce(Force, RandomForce) : Force;
                    rigidbody.AddForce(f, ForceMode.Impulse);
                    mDone = true;
                }
            }
            else
            {
                var rigidbody = GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    Vector3 f = ApplyRandomForce ? GetRandomForce(Force, RandomForce) : Force;
                    rigidbody.AddForce(f, ForceMode.Impulse);
                    mDone = true;
                }
            }

            if (!mDone)
            {
                Debug.LogWarning("No rigidbodies found!");
            }
        }

        Vector3 GetRandomForce(Vector3 forceA, Vector3 forceB)
        {
            // Drawn per axis, e.g. Force (0,5,0) and RandomForce (2,10,0) give x in 0..2, y in
            // 5..10 and z exactly 0.
            float x = Random.Range(forceA.x, forceB.x);
            float y = Random.Range(forceA.y, forceB.y);
            float z = Random.Range(forceA.z, forceB.z);
            return new Vector3(x, y, z);
        }
    }
}
