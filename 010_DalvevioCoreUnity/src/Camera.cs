/*
 * Wraps an engine camera and passes every read and write straight through to it. Positions are
 * converted between the engine's Vector3 and Vector3D component by component.
 */
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// Adapts an engine camera to ICamera; the world position is the camera transform's.
    /// </summary>
    public sealed class Camera : ICamera
    {
        private readonly UnityEngine.Camera mCamera;

        public Camera(UnityEngine.Camera camera)
        {
            mCamera = camera;
        }

        public bool IsEnabled
        {
            // enabled switches only this camera component; the game object it sits on stays
            // active.
            get { return mCamera.enabled; }
            set { mCamera.enabled = value; }
        }

        public Vector3D WorldPosition
        {
            get
            {
                var position = mCamera.transform.position;
                return new Vector3D(position.x, position.y, position.z);
            }
            // The value is written as a world-space position, so the engine recomputes the local
            // position under any parent.
            set { mCamera.transform.position = new UnityEngine.Vector3(value.X, value.Y, value.Z); }
        }
    }
}
