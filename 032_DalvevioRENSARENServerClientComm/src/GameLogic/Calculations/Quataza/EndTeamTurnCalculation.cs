/*
 * Ends the turn for the source's whole side by queuing a ConsumeAllActionsResult for every member.
 * Membership comes from the source's TeamComponent if it has one, otherwise from the faction
 * system.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class EndTeamTurnCalculation : ASourceCalculation
    {
        public EndTeamTurnCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            Entity source = activityContext.Source;
            // Stays empty when the source has neither a team component nor a faction, in which
            // case no result is queued.
            List<Entity> teammates = new List<Entity>();
            if (source.TryGetComponent(out TeamComponent team))
            {
                teammates =  team.Team.Members.ToList();
            }
            else
            {
                // no other components contains team-information => use factions
                var faction = activityContext.GameworldInstance.MetaSystemsContext.FactionSystem.GetFactionOfMember(source);
                if (faction != null)
                {
                    teammates = faction.ToList();
                }
            }
            // The source is included whenever it is listed among the members, so its own actions
            // are consumed as well.
            teammates.Apply(a => activityContext.ResultBuilder.AddEntityResult(a, new ConsumeAllActionsResult(a)));
        }
    }
}
