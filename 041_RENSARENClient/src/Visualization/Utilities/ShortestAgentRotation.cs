/*
 * Always returns null, giving no preferred rotation direction.
 */
using RENSAREN.Client.Interfaces.Visualization.Utilites;

namespace RENSAREN.Client.Visualization.Utilities
{
    public class ShortestAgentRotation : IRotateAgentOrientation
    {
        public float? GetDirection()
        {
            return null;
        }
    }
}
