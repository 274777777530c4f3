/*
 * Gives each particle system under this object a sorting order taken from a counter shared by all
 * instances, cycling through -100 to -1.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class ParticleSystemSortingOrderAssignment : MonoBehaviour
    {
        private static int sCurrentLayer;
        private const int MAX_LAYER = 100;
        private const int LAYER_OFFSET = -100;

        // Use this for initialization
        void Awake()
        {
            foreach (var system in GetComponentsInChildren<ParticleSystem>())
            {
                // A counter of 0 gives -100, 99 gives -1, and 100 wraps back to -100.
                system.GetComponent<ParticleSystemRenderer>().sortingOrder = sCurrentLayer % MAX_LAYER + LAYER_OFFSET;

                sCurrentLayer++;
            }
        }
    }
}
