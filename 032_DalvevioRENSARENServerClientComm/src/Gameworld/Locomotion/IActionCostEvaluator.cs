using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Provides the methods for calculations of action costs from different movement depending values.
    /// </summary>
    public interface IActionCostEvaluator: IComponent
    {
        /// <summary>
        /// Gets the actions cost from a given path result.
        /// </summary>
        /// <param name="pathResult">The path result.</param>
        /// <returns>The calculated action costs.</returns>
        NeededActions GetCost(IPathResult pathResult);

        /// <summary>
        /// Gets the actions cost from a given sequence action speed cost and an action cost multiplier.
        /// </summary>
        /// <param name="cost">The sequence action speed cost.</param>
        /// <param name="multiplier">The additional action cost multiplier.</param>
        /// <returns>The calculated action cost.</returns>
        NeededActions GetCost(float cost, float multiplier);

        /// <summary>
        /// Gets the effective movement range of an entity (movement range - entity action points * multiplier).
        /// </summary>
        /// <param name="entity">The entity for which the movement range is to be calculated.</param>
        /// <param name="locomotionParameters">The locomotion parameters.</param>
        /// <param name="locomotionSystem">The locomotion system.</param>
        /// <returns>The entities effective movement range.</returns>
        float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters,
            ILocomotionSystem locomotionSystem);

        /// <summary>
        /// Gets the movement range from an amount of action points.
        /// </summary>
        /// <param name="ap">The action point amount.</param>
        /// <param name="locomotionParameters">The locomotion parameters.</param>
        /// <returns>The movement range.</returns>
        float GetMovementRangeFromAp(float ap,  ILocomotionParameters locomotionParameters);
    }
}
