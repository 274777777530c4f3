/*
 * Supplies the perceivers for the detection check: every member of every team that the
 * environment's team information lists as friendly to the source's team.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetsInAllianceDetectionCondition : AnInDetectionCondition
    {
        [UsedImplicitly]
        public TargetsInAllianceDetectionCondition() : base() {}

        protected override IEnumerable<Entity> SelectPerceivers(ActivityParameters context)
        {
            TeamComponent teamComponent = context.EntitySystem.GetComponent<TeamComponent>(context.Source);
            var teamInformations = context.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            var friendlyTeamIds = teamInformations.GetAllFriendlyTeamsFor(teamComponent.Team.ID);

            // Teams are matched by ID against the friendly list, then flattened into their member
            // entities and copied into a list, so the perceivers are fixed before detection is
            // tested.
            var allianceTeams = teamInformations.Where(team => friendlyTeamIds.ContainsAotCompatible(team.ID));

            return allianceTeams.SelectMany(t => t).ToList();
        }
    }
}
