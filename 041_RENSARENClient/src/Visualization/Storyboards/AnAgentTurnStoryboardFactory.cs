/*
 * Base for storyboard factories that handle turn events. At the start of a visualization it tells
 * the scene's selection which team is active, and which of its members can and cannot act.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Storyboards {
    public abstract class AnAgentTurnStoryboardFactory {
        protected readonly IScene Scene;

        protected AnAgentTurnStoryboardFactory(IScene scene) {
            Scene = scene;
        }

        protected void VisualizationStart(ATurnEvent @event) {
            // Only a StartTurnEvent counts as a new round; every other turn event passes false.
            var isNewRound = @event is StartTurnEvent;

            Scene.Selection.SetActiveTeam(@event.Group,
                GetActivatableTeamMembers(@event),
                GetNonactivatableTeamMembers(@event),
                isNewRound);
        }

        private IEnumerable<IGenericVisualEntity> GetActivatableTeamMembers(ATurnEvent @event) {
            // Team members with no registered visual entity are filtered out before the lookup, so
            // the selection only receives entities present in the scene. The sequence is lazy and
            // is evaluated by whoever consumes it.
            return @event.ActivatableTeamMembers.Where(entity => Scene.VisualEntityRegistry.Exists(entity.Id))
                    .Select(entity => Scene.VisualEntityRegistry.Get<IGenericVisualEntity>(entity.Id));
        }

        private IEnumerable<IGenericVisualEntity> GetNonactivatableTeamMembers(ATurnEvent @event) {
            return @event.GetNonactivatableTeamMembers().Where(entity => Scene.VisualEntityRegistry.Exists(entity.Id))
                    .Select(entity => Scene.VisualEntityRegistry.Get<IGenericVisualEntity>(entity.Id));
        }
    }
}
