/*
 * Charges an entity for the part of a path it has already walked. It sums the costs of the steps
 * taken and converts them to standard actions, through the given evaluator or by plain rounding
 * up. A positive result is then charged by running an activity through the gameworld's activity
 * system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using System;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

    public class MovementCostSubtractor : IMovementCostSubtractor
    {
        private readonly IGameworldInstance mGameworldInstance;

        public MovementCostSubtractor(IGameworldInstance instance)
        {
            this.mGameworldInstance = instance;
        }

        public bool SubtractCostsFromPath(Entity entity, IActionCostEvaluator evaluator, IPathResult path, int stepsMade)
        {            
            // A null or empty path, or zero steps, returns false without charging. True only means
            // parameters were present, even when the computed cost was zero.
            if (path == null || path.Count == 0 || stepsMade == 0)
                return false;

            if (path.Parameters != null)
            {                
                int usedCosts = CalculateCosts(entity, evaluator, path, stepsMade);
                if (usedCosts > 0)
                {
                    StartActivity(entity, usedCosts, 0);
                }

                return true;
            }
            return false;
        }

        public int CalculateCosts(Entity entity, IActionCostEvaluator evaluator, IPathResult path, int stepsMade)
        {
            float usedCosts = 0;
            // Entry 0 is skipped, so steps count from entry 1 and stepsMade must not exceed the
            // last index. Example: entry costs 0, 1 and 1.5 with stepsMade 2 sum to 2.5.
            for (int i = 1; i <= stepsMade; i++)
            {
                usedCosts += path.Entries[i].Cost;
            }

            if (evaluator != null)
            {
                // path.Parameters must be non-null here. SubtractCostsFromPath checks this, but
                // direct callers of CalculateCosts must ensure it themselves.
                return evaluator.GetCost(usedCosts, path.Parameters.ActionPointsMultiplier).StandardActions;
            }

            // Without an evaluator the multiplier is ignored and the sum is rounded up, so 2.5
            // becomes 3.
            return (int) Math.Ceiling(usedCosts);
        }

        private void StartActivity(Entity entity, int standardActions, int movementActions)
        {
            // The costs travel inside an ActionCostSourceCalculation. SubtractCostsFromPath always
            // passes 0 movement actions.
            var activity = new Activity()
            {
                Calculation = new ActionCostSourceCalculation()
                {
                    StandardActions = standardActions,
                    MovementActions = movementActions
                }
            };

            IntVector2D startPosition = entity.GetAgentGridPosition();

            // Runs from the entity's current grid position with the null trigger context, and
            // passes null for the last two arguments.
            mGameworldInstance.ActivitySystem.RunActivity(activity, NullTriggerActivityContext.Instance, entity, startPosition, null, null);
        }
    }
}
