/*
 * Spins the object at RotationSpeed degrees per second on each axis, ramping up evenly over the
 * first SpeedUpSteps frames.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class RotateAroundAxis : MonoBehaviour
    {
        Vector3 mSpeed;
        int mSteps;
        public Vector3 RotationSpeed;
        public int SpeedUpSteps;

        void Start()
        {
            mSpeed = Vector3.zero;
        }

        void Update()
        {
            if (mSteps < SpeedUpSteps)
            {
                // For example, speed (0, 90, 0) with 3 steps gives 30, 60, then 90. With
                // SpeedUpSteps 0 the ramp never runs and speed stays zero.
                mSpeed += RotationSpeed / SpeedUpSteps;
            }
            mSteps++;

            transform.Rotate(mSpeed * Time.deltaTime);
        }
    }
}
