/*
 * Adapts a Unity camera to ICameraWrapper, so callers can turn screen points into rays without
 * holding the engine camera directly. The camera is fixed at construction.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.Camera
{
    [IgnoreForCoverage]
    public class CameraWrapper : ICameraWrapper
    {
        private readonly UnityEngine.Camera mCamera;

        public CameraWrapper(UnityEngine.Camera camera)
        {
            // A null camera is only logged as an error and is still stored.
            if (camera == null)
                Logger.Debug.Error("CameraWrapper wants to set a null camera");

            mCamera = camera;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return mCamera.ScreenPointToRay(position);
        }
    }
}
