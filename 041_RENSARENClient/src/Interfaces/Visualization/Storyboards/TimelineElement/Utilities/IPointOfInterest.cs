/*
 * Evaluates to an integer grid cell to look at.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards.TimelineElement.Utilities
{
    public interface IPointOfInterest
    {
        IntVector2D Evaluate();
    }
}
