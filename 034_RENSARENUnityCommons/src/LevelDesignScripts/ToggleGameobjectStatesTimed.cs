/*
 * Every Timer seconds, deactivates the current ToggleObjects entry and activates the next,
 * wrapping from the last to the first.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class ToggleGameobjectStatesTimed : MonoBehaviour
    {
        int mCurrentIndex;
        float mTimeAccum;

        public float Timer;
        public GameObject[] ToggleObjects;

        void Update()
        {
            mTimeAccum += Time.deltaTime;

            if (mTimeAccum >= Timer)
            {
                ToggleObjects[mCurrentIndex].SetActive(false);

                mCurrentIndex++;

                // For example, with 3 objects the index runs 0, 1, 2, 0.
                if (mCurrentIndex >= ToggleObjects.Length)
                    mCurrentIndex = 0;

                ToggleObjects[mCurrentIndex].SetActive(true);

                mTimeAccum = 0;
            }
        }
    }
}
