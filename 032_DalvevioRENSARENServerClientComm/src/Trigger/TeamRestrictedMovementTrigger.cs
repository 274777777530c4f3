/*
 * Movement trigger that adds a team check on top of ARuntimeMovementTrigger. An entity passes only
 * if its TeamComponent's team ID is in the definition's Team collection.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TeamRestrictedMovementTrigger : ARuntimeMovementTrigger
    {
        public TeamRestrictedMovementTrigger(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance) : base(movementTriggerDefinition, gameworldInstance)
        {
            
        }

        /// <summary>
        /// The component is read through the gameworld's entity system. An entity without a
        /// TeamComponent never passes, so such entities cannot set off this trigger.
        /// </summary>
        protected override bool CheckTeamConstraint(Entity entity)
        {
            TeamComponent teamComponent;
            if (!GameworldInstance.MetaSystemsContext.EntitySystem.TryGetComponent(entity, out teamComponent))
            {
                return false;
            }

            return MovementTriggerDefinition.Team.Contains(teamComponent.Team.ID);
        }
    }
}
