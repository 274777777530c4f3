/*
 * Manages two character-creation cameras, and the active one is aimed at one of several look-at
 * targets. Start selects target 1 without changing camera height, then records both cameras' poses
 * and that index so ResetCamera can restore them. UpdateLookAtIndex retargets the active camera
 * and can shift its height by the vertical gap between targets. Toggle switches which camera is
 * active.
 */
using RENSAREN.Content.CameraScripts;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using UnityEngine;

namespace RENSAREN.Content.CharacterCreation
{
    public class CharacterEditorCameraBehaviour : MonoBehaviour
    {
        public Transform[] LookAtTargets;
        public CameraScripts.CharacterCreationCamera NormalCamera;
        public CameraScripts.CharacterCreationCamera GameCamera;

        /// <summary>
        /// The index starts at 0, so Start's call with 1 passes the equality check. LookAtTargets
        /// therefore needs at least two entries.
        /// </summary>
        private int mLookAtIndex;
        private int mOldLookAtIndex;

        public bool lockAxisX = false;
        public bool lockAxisY = false;

        private Vector3 mNormalCameraPosition;
        private Quaternion mNormalCameraRotation;
        private Vector3 mGameCameraPosition;
        private Quaternion mGameCameraRotation;
        private int mOriginalLookAtIndex;
        public CameraScripts.CharacterCreationCamera DragCameraAroundComponent
        {
            // Whichever of the two cameras is active receives look-at and height changes.
            get { return NormalCamera.gameObject.activeSelf ? NormalCamera : GameCamera; }
        }

        public Transform CurrentTarget
        {
            get { return LookAtTargets[mLookAtIndex]; }
        }

        // Use this for initialization
        void Start()
        {
            UpdateLookAtIndex(1, false); //whole body

            mNormalCameraPosition = NormalCamera.transform.position;
            mNormalCameraRotation = NormalCamera.transform.rotation;

            mGameCameraPosition = GameCamera.transform.position;
            mGameCameraRotation = GameCamera.transform.rotation;

            mOriginalLookAtIndex = mLookAtIndex;
        }

        public void UpdateLookAtIndex(int newIndex, bool resetCameraHeight = true)
        {
            // Reselecting the current target returns early and leaves mOldLookAtIndex unchanged.
            if (newIndex == mLookAtIndex)
                return;

            mOldLookAtIndex = mLookAtIndex;
            mLookAtIndex = newIndex;

            if (resetCameraHeight)
                UpdateCameraHeight();

            UpdateCameraLookAt();
        }

        private void UpdateCameraLookAt()
        {
            DragCameraAroundComponent.UpdatedLookAtTarget(LookAtTargets[mLookAtIndex].position);
            DragCameraAroundComponent.RotateAroundTarget = LookAtTargets[mLookAtIndex];
        }

        private void UpdateCameraHeight()
        {
            // For example, moving from a target at y 1.0 to one at y 1.6 passes 0.6 to the active
            // camera.
            var heightDifference = LookAtTargets[mLookAtIndex].position.y - LookAtTargets[mOldLookAtIndex].position.y;
            DragCameraAroundComponent.UpdatedCameraHeight(heightDifference);
        }

        public void ResetCamera()
        {
            // Only the active camera's pose is restored, and the inactive camera keeps its current
            // pose. The look-at index then returns to the one recorded in Start, with no height
            // adjustment.
            if (NormalCamera.gameObject.active)
            {
                NormalCamera.transform.position = mNormalCameraPosition;
                NormalCamera.transform.rotation = mNormalCameraRotation;
            }
            else
            {
                GameCamera.transform.position = mGameCameraPosition;
                GameCamera.transform.rotation = mGameCameraRotation;
            }

            mLookAtIndex = mOriginalLookAtIndex;
            UpdateCameraLookAt();
        }

        public void Toggle()
        {
            // Both flags are inverted, so the cameras stay mutually exclusive only if exactly one
            // was active beforehand.
            NormalCamera.gameObject.active = !NormalCamera.gameObject.active;
            GameCamera.gameObject.active = !GameCamera.gameObject.active;
        }
    }
}
