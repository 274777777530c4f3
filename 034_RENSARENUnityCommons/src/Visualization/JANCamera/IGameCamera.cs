/*
 * A game camera that holds the main and UI Unity cameras and can shake with the given parameters.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IGameCamera
    {
        UnityEngine.Camera Camera { get; set; }
        UnityEngine.Camera UiCamera { get; set; }

        void ShakeCamera(CameraShakeParameters parameters);
    }
}
