/*
 * Passes when the source's grid position is one of the keys of the neighbor map that
 * OmniNeighborhoodMapping.GenerateNeighbors builds around any target's grid position.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Representation;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetAdjacentToSourceCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Any(target =>
                OmniNeighborhoodMapping.GenerateNeighbors(target.Key.GetAgentGridPosition()).ContainsKey(context.Source.GetAgentGridPosition()));
        }
    }
}
