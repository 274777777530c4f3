/*
 * Serializable per-axis range. GetRandom draws x, y and z independently, so results fall inside
 * the box spanned by Min and Max.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    [Serializable]
    public class MinMaxVector3 {
        public Vector3 Max;
        public Vector3 Min;

        public Vector3 GetRandom() {
            return new Vector3(
                UnityEngine.Random.Range(Min.x, Max.x),
                UnityEngine.Random.Range(Min.y, Max.y),
                UnityEngine.Random.Range(Min.z, Max.z)
            );
        }
    }
}
