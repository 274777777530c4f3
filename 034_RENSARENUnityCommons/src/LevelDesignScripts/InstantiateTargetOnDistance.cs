/*
 * Spawns a copy of TargetObject whenever this object has moved a random distance between
 * MinInstDistance and MaxInstDistance from the last spawn point. Each copy is dropped onto the
 * surface below by a downward raycast, lifted by Offset along the surface normal and aligned to
 * it. It can then get a random turn and a random XZ shift. Only the latest copy is tracked, for
 * cleanup when this component is destroyed.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class InstantiateTargetOnDistance : MonoBehaviour
    {
        public float MaxInstDistance = 1.0f;
        public float MaxXZOffset;
        public float MaxYRot;
        public float MinInstDistance = 0.5f;
        public float MinXZOffset;
        public float MinYRot;
        float mDropDistance;
        Vector3 mLastPosition;
        GameObject mInstance;
        public float Offset;
        public bool RandomXZPosition;
        public bool RandomYRotation;
        public LayerMask RaycastLayer;
        public GameObject TargetObject;

        void OnEnable()
        {
            SetLastPosition();
            SetNewInstDistance();
        }

        void SetLastPosition()
        {
            mLastPosition = transform.position;
        }

        void SetNewInstDistance()
        {
            mDropDistance = Random.Range(MinInstDistance, MaxInstDistance);
        }

        void Update()
        {
            var currentPos = transform.position;
            // This is straight-line distance from the last spawn point, not path length, so moving
            // back and forth inside the radius spawns nothing.
            if (Vector3.Distance(mLastPosition, currentPos) >= mDropDistance)
            {
                ExecuteInstantiate();
            }
        }


        [ContextMenu("Execute")]
        public void ExecuteInstantiate()
        {
            InstantiateTarget();
            SetLastPosition();
            SetNewInstDistance();
        }

        void InstantiateTarget()
        {
            mInstance = Instantiate(TargetObject);

            if (mInstance != null)
            {
                mInstance.transform.position = transform.position;

                RaycastHit hit;
                // If nothing below is hit, the copy stays at this object's position with its
                // spawned orientation.
                if (Physics.Raycast(mInstance.transform.position, Vector3.down, out hit, float.PositiveInfinity, (int)RaycastLayer))
                {
                    mInstance.transform.position = hit.point + hit.normal * Offset;
                    mInstance.transform.up = hit.normal;
                }

                if (RandomYRotation)
                {
                    var yRot = Random.Range(MinYRot, MaxYRot);
                    // The turn is about the surface normal, so the copy spins in place on sloped
                    // ground.
                    mInstance.transform.localRotation = Quaternion.AngleAxis(yRot, hit.normal) * mInstance.transform.localRotation;
                }

                if (RandomXZPosition)
                {

                    var xPos = Random.Range(MinXZOffset, MaxXZOffset);
                    var zPos = Random.Range(MinXZOffset, MaxXZOffset);

                    // The copy has no parent, so localPosition is world space here and the shift
                    // runs along world X and Z, not along the slope.
                    mInstance.transform.localPosition += new Vector3(xPos, 0, zPos);
                }

                if (!mInstance.activeSelf)
                {
                    mInstance.SetActive(true);
                }
            }
            else
            {
                Debug.LogError("Instantiating of TargetObject: " + TargetObject.name + " failed!", gameObject);
            }
        }

        void OnDestroy()
        {
            // Only the most recent copy is destroyed, together with the materials of its first
            // child renderer. Nothing is destroyed if it has no renderer.
            if (mInstance != null)
            {
                var instanceRenderer = mInstance.GetComponentInChildren<Renderer>();
                if (instanceRenderer == null) return;
                foreach (var m in instanceRenderer.materials) DestroyImmediate(m);
                DestroyImmediate(mInstance);
            }
        }
    }
}
