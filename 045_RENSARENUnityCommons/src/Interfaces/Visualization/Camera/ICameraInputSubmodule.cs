/*
 * Switchable camera input part whose Update returns a bool for each step.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraInputSubmodule : IDisposable
    {
        bool Update(float t);
        bool Enabled { get; set; }
    }
}
