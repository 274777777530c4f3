/*
 * Adds entity-based overloads to ISideStepEvaluator: each reads an entity's agent grid position
 * and SideSteppingComponent and forwards them to the evaluator's position-based GetSideSteps,
 * returning its results unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public static class SideStepEvaluatorExtensions
    {
        /// <summary>
        /// Single-entity form: passes only the entity's own position and component, with no target.
        /// </summary>
        public static IEnumerable<SideStepResult> GetSideSteps(this ISideStepEvaluator self, Entity entity) {
            IntVector2D position = entity.GetAgentGridPosition();
            SideSteppingComponent comp = entity.GetComponent<SideSteppingComponent>();

            return self.GetSideSteps(position, comp);
        }

        /// <summary>
        /// Only the source's component is passed; the target supplies just its grid position.
        /// </summary>
        public static IEnumerable<SideStepResult> GetSideSteps(this ISideStepEvaluator self, Entity source, Entity target) {
            return self.GetSideSteps(source.GetAgentGridPosition(), target.GetAgentGridPosition(), source.GetComponent<SideSteppingComponent>());
        }

        public static IEnumerable<SideStepResult> GetSideSteps(this ISideStepEvaluator self, Entity source, IntVector2D targetPosition) {
            return self.GetSideSteps(source.GetAgentGridPosition(), targetPosition, source.GetComponent<SideSteppingComponent>());
        }
    }
}
