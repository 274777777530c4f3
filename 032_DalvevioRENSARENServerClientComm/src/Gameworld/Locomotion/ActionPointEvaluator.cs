/*
 * Converts path movement costs into action-point requirements, and converts action points back
 * into movement range. The locomotion parameters' ActionPointsMultiplier links the two directions.
 * GetCost multiplies cost by that multiplier and rounds up to whole actions.
 * GetEffectiveMovementRange starts from the entity's movement-action status and may replace it
 * with a reduced skill range. It then deducts a pending stance change and divides the result by
 * the multiplier.
 */
using System;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ActionPointEvaluator : IActionCostEvaluator, IComponent
    {
        public NeededActions GetCost(IPathResult pathResult)
        {
            return this.GetCost(pathResult.MovementCost, pathResult.Parameters.ActionPointsMultiplier);
        }

        public NeededActions GetCost(float cost, float multiplier)
        {
            // Rounding up means a fractional cost takes a whole action: cost 2.5 with multiplier 1
            // gives 3. Only the first count of NeededActions is non-zero.
            return new NeededActions((int)Math.Ceiling(cost * multiplier), 0, 0);
        }

        public float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters, ILocomotionSystem locomotionSystem)
        {
            if (locomotionParameters == null)
                return 0;

            float maximumMovementRange = entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.MovementActions, 0);

            // A positive ReducedSkillRange replaces the status value outright rather than capping
            // it, so it applies even when it is larger.
            if (locomotionParameters.ReducedSkillRange > 0)
                maximumMovementRange = locomotionParameters.ReducedSkillRange;

            int desiredStanceId;
            if (locomotionSystem.GetDesiredStanceChange(entity, locomotionParameters, out desiredStanceId))
                maximumMovementRange = maximumMovementRange - locomotionParameters.DesiredStance.ChangeCost;

            return GetMovementRangeFromAp(maximumMovementRange, locomotionParameters);
        }

        public float GetMovementRangeFromAp(float ap, ILocomotionParameters locomotionParameters)
        {
            // Multiplier 2 halves the range, so 4 AP gives 2. With a multiplier of 0, float
            // division yields infinity rather than throwing.
            return ap * (1 / locomotionParameters.ActionPointsMultiplier);
        }
    }
}
