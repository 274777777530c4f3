/*
 * Turns FocusCamera toward FocusPoint every frame, in edit mode too because of ExecuteInEditMode,
 * and does nothing while either reference is unset.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [ExecuteInEditMode]
    [IgnoreForCoverage]
    public class CameraLookAtPoint : MonoBehaviour
    {
        public Camera FocusCamera;
        public Transform FocusPoint;

        // Update is called once per frame
        void Update()
        {
            if (FocusCamera != null && FocusPoint != null)
            {
                FocusCamera.transform.LookAt(FocusPoint);
            }
        }
    }
}
