/*
 * Counts enables and, from the StartOnNthEnable-th enable on, waits Timer seconds. It then flips
 * the active state of each ToggleObjects entry once and disables itself.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class ToggleGameobjectStateOnEnableTimed : MonoBehaviour
    {
        public int StartOnNthEnable = 1;
        int mEnableCounter;

        bool mStarted;
        float mTimeAccum;
        public float Timer;
        public GameObject[] ToggleObjects;

        void Awake()
        {
            mEnableCounter = 0;
        }

        void OnEnable()
        {
            mEnableCounter++;
            // For example, StartOnNthEnable 2 ignores the first enable and starts timing on the
            // second. Every later enable restarts the timer.
            if (mEnableCounter >= StartOnNthEnable)
            {
                mTimeAccum = 0f;
                mStarted = true;
            }
        }

        void Update()
        {
            if (!mStarted)
                return;

            mTimeAccum += Time.deltaTime;

            if (mTimeAccum >= Timer)
            {
                foreach (var toggleObject in ToggleObjects)
                {
                    toggleObject.SetActive(!toggleObject.activeSelf);
                }
                // Disabling stops Update. mStarted stays true, so a later enable starts timing
                // again.
                enabled = false;
            }
        }
    }
}
