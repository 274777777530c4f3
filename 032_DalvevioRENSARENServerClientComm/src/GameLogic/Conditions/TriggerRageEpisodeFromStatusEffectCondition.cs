/*
 * Source condition that decides whether the source's Enraged status effect triggers a rage episode
 * on this check.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TriggerRageEpisodeFromStatusEffectCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            StatusEffectComponent rageComponent = context.Source.GetComponents<StatusEffectComponent>().FirstOrDefault(a => a.Id == GameLogicIDs.StatusEffects.Enraged);

            // Only an Enraged effect whose count is still below its duration can trigger; the
            // first such component found is used.
            if (rageComponent != null && rageComponent.CurrentDurationCount < rageComponent.Duration)
            {
                // Counts 0 and 1 always trigger, and later counts trigger on a draw of at most
                // 0.5. The draw comes first, so the generator advances even when the count alone
                // decides.
                if(context.RandomNumberGenerator.GetRandomDouble() <= 0.5 || rageComponent.CurrentDurationCount < 2)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
