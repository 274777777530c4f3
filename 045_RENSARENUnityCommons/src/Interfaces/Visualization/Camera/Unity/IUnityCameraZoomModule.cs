/*
 * A camera zoom part whose current zoom is a Vector3 and projected zoom is a float; zooming by or
 * to an amount is only smoothed.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraZoomModule
    {
        UnityEngine.Vector3 CurrentZoom { get; }
        float ProjectedZoom { get; }

        void ZoomBySmoothed(float amount);
        void ZoomToSmoothed(float targetAmount);

        void Update(float delta);
    }
}
