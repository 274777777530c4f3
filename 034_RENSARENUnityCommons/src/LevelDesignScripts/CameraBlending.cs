/*
 * Hides this object's renderers and those of its children while any checked renderer's bounds
 * reach into the lower half of the main camera's view, and shows them again when none do. A change
 * only takes effect after the wanted state has held for TimeToChange seconds. Bounds come from
 * this object alone or from its children too, per IncludeChildrenBounds, while the renderers
 * switched are always those of the children, this object included.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class CameraBlending : MonoBehaviour
    {
        Renderer[] bRenderers;
        Camera mCamera;
        /// <summary>
        /// Renderers start visible; mDesiredState starts false and mTimeToChange at 0, so an object
        /// already in the lower half on the first frame is hidden at once without the delay.
        /// </summary>
        bool mCurrentState = true;
        bool mDesiredState;
        Renderer[] mRenderers;
        float mTimeToChange;
        public bool IncludeChildrenBounds = true;
        public float TimeToChange = 0.25f;

        void Start()
        {
            mCamera = Camera.main;
            mRenderers = GetComponentsInChildren<Renderer>();

            if (IncludeChildrenBounds)
            {
                bRenderers = GetComponentsInChildren<Renderer>();
            }
            else
            {
                bRenderers = GetComponents<Renderer>();
            }
        }

        void LateUpdate()
        {
            var newDesiredState = true;

            for (int i = 0; i < bRenderers.Length; i++)
            {
                var bounds = bRenderers[i].bounds;

                // Tests the eight corners of the bounds box; a single corner in the lower half is
                // enough.
                if (InBottomHalf(bounds.min + new Vector3(0, 0, 0)) ||
                    InBottomHalf(bounds.min + new Vector3(bounds.size.x, 0, 0)) ||
                    InBottomHalf(bounds.min + new Vector3(bounds.size.x, 0, bounds.size.z)) ||
                    InBottomHalf(bounds.min + new Vector3(0, 0, bounds.size.z)) ||
                    InBottomHalf(bounds.min + new Vector3(0, bounds.size.y, 0)) ||
                    InBottomHalf(bounds.min + new Vector3(bounds.size.x, bounds.size.y, 0)) ||
                    InBottomHalf(bounds.min + new Vector3(bounds.size.x, bounds.size.y, bounds.size.z)) ||
                    InBottomHalf(bounds.min + new Vector3(0, bounds.size.y, bounds.size.z)))
                {
                    newDesiredState = false;
                    break;
                }
            }

            // The countdown restarts only when the wanted state flips; flipping back before it
            // expires makes wanted equal current, so nothing changes.
            if (mDesiredState != newDesiredState)
            {
                mDesiredState = newDesiredState;
                mTimeToChange = TimeToChange;
            }

            if (mDesiredState != mCurrentState)
            {
                mTimeToChange -= Time.deltaTime;

                // E.g. TimeToChange 0.25 at 60 frames per second needs about 15 frames of a steady
                // wanted state.
                if (mTimeToChange <= 0)
                {
                    mCurrentState = mDesiredState;

                    for (int i = 0; i < mRenderers.Length; i++)
                    {
                        mRenderers[i].enabled = mCurrentState;
                    }
                }
            }
        }

        bool InBottomHalf(Vector3 pos) //returns true if UV-position is in lower half of the screen
        {
            var screenPos = mCamera.WorldToScreenPoint(pos);
            // Compares against the centre of the camera's own pixel rect, and z >= 0 drops points
            // behind the camera, whose screen y says nothing about the view.
            return screenPos.y < mCamera.pixelRect.center.y && screenPos.z >= 0;
        }
    }
}
