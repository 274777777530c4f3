/*
 * Triggers one camera shake with Parameters after StartOffset has elapsed. Start looks up the game
 * camera controller and enables the component, or disables it when no controller comes back.
 * Update then accumulates deltaTime and, once the total reaches StartOffset, shakes the camera and
 * disables itself.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

using RENSAREN.UnityCommons.TechArt;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ShakeCamera : MonoBehaviour
    {
        public CameraShakeParameters Parameters;

        [AnimationFrames(Name = "Offset (Frames)")]
        public float StartOffset;

        private IUnityCameraController mCamera;
        private float mStartOffsetAccum;

        private void Start()
        {
            if (mCamera == null)
            {
                mCamera = FindObjectOfType<GameCameraUnityComponent>().GetCameraController();
            }

            if (mCamera != null)
            {
                ActivateEffect();
            }
            else
            {
                enabled = false;
            }
        }

        private void ActivateEffect()
        {
            mStartOffsetAccum = 0f;
            enabled = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            // With StartOffset 0.5 and 0.2 s frames, the total goes 0.2, 0.4, 0.6, so the shake
            // fires on the fourth Update; with 0 it fires on the first.
            if (mStartOffsetAccum < StartOffset)
            {
                mStartOffsetAccum += Time.deltaTime;
            }
            else
            {
                mCamera.ShakeCamera(Parameters);
                enabled = false;
            }
        }
    }
}
