/*
 * Gives a direction as a float, which may be null.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Utilites
{
    public interface IRotateAgentOrientation
    {
        Nullable<float> GetDirection();
    }
}
