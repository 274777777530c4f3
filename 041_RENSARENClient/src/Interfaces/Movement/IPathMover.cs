/*
 * Yields one movement step per call from world position and elapsed time, until HasFinished.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Movement
{
    public interface IPathMover
    {
        MovementStep CalculateStep(Vector2D worldPosition, float deltaTime);
        bool HasFinished { get; }
        float Speed { get; }
    }
}
