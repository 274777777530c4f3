/*
 * Checks whether any entity in the context's entity system that carries IsPlayerAgentComponent
 * also holds an AfflictionStateComponent whose AfflictionId equals the configured AfflictionId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class AnyMercenaryHasAfflictionId : ASourceCondition, IBaseCondition
    {
        /// <summary>
        /// Compared by plain equality against each AfflictionStateComponent, so on an entity with
        /// several afflictions one match is enough.
        /// </summary>
        public int AfflictionId { get; set; }
        [UsedImplicitly]
        public AnyMercenaryHasAfflictionId() { }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // Return true if we have any mercenary with the outlined id.
            foreach (var both in context.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>())
            {
                // Entities without a matching affliction are skipped and the first match ends the
                // search. With no player-agent entities at all, the loop falls through to false.
                if (!both.GetComponents<AfflictionStateComponent>().Any((aff) => { return aff.AfflictionId == AfflictionId; }))
                {
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
