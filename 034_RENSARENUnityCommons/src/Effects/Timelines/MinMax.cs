/*
 * Serializable float range; GetRandom uses UnityEngine.Random.Range, inclusive at both ends.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    [Serializable]
    public class MinMax {
        public float Max;
        public float Min;

        public float GetRandom() {
            return UnityEngine.Random.Range(Min, Max);
        }
    }
}
