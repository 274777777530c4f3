/*
 * Reads an item id from the trigger activity context and, if that entity exists, queues a source
 * result that equips that exact item for the source.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class EquipItemFromContextCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // ReSharper disable once TooWideLocalVariableScope
            // ReSharper disable once RedundantAssignment
            int id = -1;

            // A missing or non-integer item id ends the calculation without adding any result.
            if (!activityParameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsInt(
                     TriggerActivity.ContextEntries.ItemId, out id))
            {
                return;
            }

            if (!activityParameters.EntitySystem.Contains(id))
            {
                return;
            }

            Entity item = activityParameters.EntitySystem[id];

            // Next has no effect here because a non-null item overrides the mode.
            activityParameters.ResultBuilder.AddSourceResult(new EquipItemCalculationResult(activityParameters.Source, WeaponEquipMode.Next, item));
        }
    }
}
