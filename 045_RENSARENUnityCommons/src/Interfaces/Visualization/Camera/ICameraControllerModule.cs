/*
 * Switchable camera module whose Update returns float?, so it may yield no value.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraControllerModule : IDisposable
    {
        bool Enabled { get; set; }

        float? Update(float t);

        void Cancel(float t);
    }
}
