using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Pathfinding
{
    /// <summary>
    /// The result of a path-finding algorithm.
    /// </summary>
    public interface IPathResult : IEnumerable<IntVector2D>
    {
        /// <summary>
        /// Gets the total cost of the path represented by this object.
        /// <p>
        /// Different implementations may have different cost semantics. Typically this property will retrieve the
        /// gscore of the last node in path, but if your path-finding implementation requires a different mechanism
        /// for computing the movement cost of the path, you may override this property to provide it.
        /// </p>
        /// </summary>
        int MovementCost { get; }

        /// <summary>
        /// Gets the last position of the path.
        /// </summary>
        IntVector2D LastPosition { get; }

        /// <summary>
        /// Calculates the number of required movement actions, according to the <code>movementRange</code> parameter.
        /// </summary>
        /// <param name="movementRange">The movement range.</param>
        /// <returns>The minimum number of moves required to traverse this path at the given movement range.</returns>
        int NumberOfRequiredMovementActions(int movementRange);
    }
}
