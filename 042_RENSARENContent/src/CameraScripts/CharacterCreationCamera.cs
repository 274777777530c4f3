using RENSAREN.Content.CharacterCreation;
using UnityEngine;

namespace RENSAREN.Content.CameraScripts
{
    [AddComponentMenu("ShadowrunOnline/Content/CharacterCreationCamera")]
    public class CharacterCreationCamera : MonoBehaviour
    {
        /// <summary>
        /// Rotation speed of the camera.
        /// </summary>
        public float RotationSpeed = 10.0f;

        /// <summary>
        /// Scroll speed of the camera.
        /// </summary>
        public float ScrollSpeed = 10.0f;

        /// <summary>
        /// The behaviour of the camera during character creation.
        /// </summary>
        public CharacterEditorCameraBehaviour mCameraBehaviour;

        public Transform RotateAroundTarget;

        private Vector2 mMouseRotation;

        private float mMouseScroll;

        private void Start()
        {
            if (RotateAroundTarget == null)
                Debug.LogError("RotateAroundTarget missing!");
        }

        // Update is called once per frame
        private void Update()
        {
            //Recalculate movement
            float lDeltaTime = Time.deltaTime;

            //Process Mouseinput

            float lAbsAxisX = Mathf.Abs(mMouseRotation.x);
            float lAbsAxisY = Mathf.Abs(mMouseRotation.y);

            // A rotation needs a strictly dominant axis. A drag with equal X and Y deltas rotates
            // neither way, so a diagonal drag never rotates both at once.
            if (!mCameraBehaviour.lockAxisX && lAbsAxisX > 0 && lAbsAxisX > lAbsAxisY)
            {
                // The speed uses the whole drag length, and only the sign comes from X. For
                // example, a delta of (3, 1) turns about 3.16 * dt * RotationSpeed degrees around
                // world up.
                RotateCamera(mMouseRotation.magnitude*Mathf.Sign(mMouseRotation.x)*lDeltaTime*RotationSpeed, Vector3.up);
            }


            if (!mCameraBehaviour.lockAxisY && lAbsAxisY > 0 && lAbsAxisY > lAbsAxisX)
            {
                RotateCamera(mMouseRotation.magnitude*Mathf.Sign(mMouseRotation.y)*lDeltaTime*RotationSpeed, transform.right);
            }

            //Lerp to zoom
            ZoomCamera(mMouseScroll*ScrollSpeed, lDeltaTime);
        }

        private void OnGUI()
        {
            ProcessMouse();
        }

        private void ProcessMouse()
        {
            //Process mouse drags
            if (Event.current.type == EventType.MouseDrag)
            {
                // The last drag delta is kept until MouseUp, so the camera keeps turning each
                // frame while the button is held, even if the mouse stops.
                mMouseRotation = Event.current.delta;
            }
            if (Event.current.type == EventType.MouseUp)
            {
                mMouseRotation = Vector2.zero;
            }

            if (Event.current.type == EventType.ScrollWheel)
            {
                // Any wheel step sets a full unit of zoom, whatever its size. Wheel down (positive
                // y) zooms out and wheel up zooms in.
                if (Event.current.delta.y > 0) mMouseScroll = -1;
                if (Event.current.delta.y < 0) mMouseScroll = 1;
            }
        }

        /// <summary>
        /// Rotates the camera around its axis.
        /// </summary>
        /// <param name="angle">Rotation.</param>
        /// <param name="axisVector">Rotation axis.</param>
        private void RotateCamera(float angle, Vector3 axisVector)
        {
            transform.RotateAround(RotateAroundTarget.position, axisVector, angle);
        }

        /// <summary>
        /// Zoom of the camera.
        /// </summary>
        /// <param name="zoom">Distance from the target.</param>
        /// <param name="deltaTime">Frame delta time.</param>
        private void ZoomCamera(float zoom, float deltaTime)
        {
            transform.position = Vector3.Lerp(transform.position, transform.position = transform.position + transform.forward*zoom, deltaTime);

            // The impulse decays by 0.1 per frame, not per second. A value of 1 dies out in about
            // ten frames, so the zoom length depends on frame rate.
            if (Mathf.Abs(mMouseScroll) <= .1f)
            {
                mMouseScroll = 0;
                return;
            }

            if (mMouseScroll > 0)
                mMouseScroll -= .1f;
            else
                mMouseScroll += .1f;
        }

        /// <summary>
        /// Change the direction the camera looks at.
        /// </summary>
        /// <param name="lookAtPosition">Direction to look at.</param>
        public void UpdatedLookAtTarget(Vector3 lookAtPosition)
        {
            transform.LookAt(lookAtPosition, Vector3.up);
        }

        /// <summary>
        /// Changes the height of the camera.
        /// </summary>
        /// <param name="heightOffset">Position on the y axis.</param>
        public void UpdatedCameraHeight(float heightOffset)
        {
            // The offset is added to the current height rather than set, so repeated calls
            // accumulate.
            transform.position = new Vector3(transform.position.x, transform.position.y + heightOffset, transform.position.z);
        }
    }
}
