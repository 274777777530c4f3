/*
 * Supplies the perceivers for the detection check as the members of the source's own team, found
 * through its TeamComponent, so any detectable target must be seen by one of them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetsInTeamDetectionCondition : AnInDetectionCondition
    {
        protected override IEnumerable<Entity> SelectPerceivers(ActivityParameters context)
        {
            TeamComponent teamComponent = context.EntitySystem.GetComponent<TeamComponent>(context.Source);
            return teamComponent.Team.Members;
        }
    }
}
