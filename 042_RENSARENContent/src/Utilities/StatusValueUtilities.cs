/*
 * Applies one agent's status value changes from a visual activity. Damage minus heal goes to
 * ApplyDamage, and the net aether change goes to ApplyAetherGain. The flags choose which parts
 * count and whether each gets a floating number. Both apply calls always run, passing zero when
 * nothing is selected.
 */
using UnityEngine;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.Content.TechArt;

namespace RENSAREN.Content.Utilities
{
    public class StatusValueUtilities
    {
        public static void UpdateValues(VisualActivityParameters visualActivityParameters, ITimelineEntity target, bool updateDamage, bool updateHeal, bool updateAetherGain, bool updateAetherLoss, params string[] visualizationHintFilters)
        {
            var statusValueChanges = visualActivityParameters.GetStatusValueChangesForAgent(target.ID, visualizationHintFilters);

            var damageTaken = 0;
            if (updateDamage)
            {
                damageTaken += statusValueChanges.Damage;
                if (statusValueChanges.Damage != 0) FloatingTextUtilities.CreateFloatingText(target, statusValueChanges.Damage, FloatingTextStyle.Damage);
            }
            if (updateHeal)
            {
                // Heal is subtracted, so damage 10 and heal 4 give ApplyDamage(6); with only
                // updateHeal set, heal 4 gives -4.
                damageTaken -= statusValueChanges.Heal;
                if (statusValueChanges.Heal != 0) FloatingTextUtilities.CreateFloatingText(target, statusValueChanges.Heal, FloatingTextStyle.Heal);
            }
            target.ApplyDamage(damageTaken);

            var aetherChange = 0;
            if (updateAetherGain)
            {
                aetherChange += statusValueChanges.AetherGain;
                // A negative gain uses the loss style, and the floating text takes its absolute
                // value, so -3 still shows as -3.
                if (statusValueChanges.AetherGain > 0) FloatingTextUtilities.CreateFloatingText(target, statusValueChanges.AetherGain, FloatingTextStyle.AetherGain);
                if (statusValueChanges.AetherGain < 0) FloatingTextUtilities.CreateFloatingText(target, statusValueChanges.AetherGain, FloatingTextStyle.AetherLoss);
            }
            if (updateAetherLoss)
            {
                // Loss is subtracted from gain, so gain 5 and loss 2 net to ApplyAetherGain(3).
                aetherChange -= statusValueChanges.AetherLoss;
                if (statusValueChanges.AetherLoss != 0) FloatingTextUtilities.CreateFloatingText(target, statusValueChanges.AetherLoss, FloatingTextStyle.AetherLoss);
            }
            target.ApplyAetherGain(aetherChange);
        }
    }
}
