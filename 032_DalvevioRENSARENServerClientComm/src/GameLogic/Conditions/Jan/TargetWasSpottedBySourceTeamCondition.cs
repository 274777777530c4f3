/*
 * Passes when any target has been spotted by the source's team. The source's TeamComponent gives
 * the team id, and each target's SpottedComponent is asked whether it contains that id. Sources
 * without a team fail.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetWasSpottedBySourceTeamCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            if (!context.Source.TryGetComponent(out TeamComponent spottingTeamComponent))
            {
                return false;
            }

            return context.TargetWorkspaces.Any(a => HasBeenSpottedByTeam(a.Key, spottingTeamComponent.Team.ID));
        }

        private bool HasBeenSpottedByTeam(Entity entity, int teamId)
        {
            // Targets without a SpottedComponent count as not spotted.
            if (!entity.TryGetComponent(out SpottedComponent spottedComponent))
            {
                return false;
            }

            return spottedComponent.Contains(teamId);
        }
    }
}
