/*
 * Holds only a Target transform reference, set in the inspector.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ManipulateTargetTransform : MonoBehaviour
    {
        public Transform Target;
    }
}
