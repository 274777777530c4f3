/*
 * When this component is disabled, sets playOnAwake on the AudioSource of TargetObject, or of this
 * object if none is set.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class AudioSourceSetPlayOnAwakeOnDisable : MonoBehaviour
    {
        public GameObject TargetObject;

        void OnDisable()
        {
            // The fallback is written into the field, so later disables reuse it.
            if (TargetObject == null) TargetObject = gameObject;
            var audioSource = TargetObject.GetComponent<AudioSource>();
            if (audioSource != null) audioSource.playOnAwake = true;
        }
    }
}
