/*
 * Passes when any target carries an AfflictionStateComponent whose AfflictionId equals the
 * configured one. Every such component on each target is checked.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetHasAfflictionId : ASourceCondition
    {
        /// <summary>
        /// Left at its default of 0 unless set, so an unconfigured condition looks for affliction
        /// id 0.
        /// </summary>
        public int AfflictionId { get; set; }

        [UsedImplicitly]
        public TargetHasAfflictionId()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Any(p => p.Key.GetComponents<AfflictionStateComponent>().Any(aff => aff.AfflictionId == AfflictionId));
        }
    }
}
