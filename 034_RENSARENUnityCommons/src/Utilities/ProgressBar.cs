/*
 * Shows a looping progress animation: each time the accumulated frame time exceeds
 * UpdateAfterSeconds, one more item is activated, and once every item is on, the next step
 * deactivates them all.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    [IgnoreForCoverage]
    public class ProgressBar : MonoBehaviour
    {
        public GameObject[] ProgressItems = new GameObject[3];
        public float UpdateAfterSeconds = 1.0f;

        private int currentItem;
        private float timeStep;

        private void Awake()
        {
            currentItem = 0;
        }

        private void Update()
        {
            timeStep += Time.deltaTime;
            if (timeStep > UpdateAfterSeconds)
            {
                // Resetting to zero drops any overshoot. With three items and 1 second, items turn
                // on at steps one to three and all turn off at step four.
                timeStep = 0;
                if (currentItem < ProgressItems.Length)
                {
                    ProgressItems[currentItem].SetActive(true);
                    currentItem++;
                }
                else
                {
                    currentItem = 0;
                    foreach (var progressItem in ProgressItems)
                    {
                        progressItem.SetActive(false);
                    }
                }
            }
        }
    }
}
