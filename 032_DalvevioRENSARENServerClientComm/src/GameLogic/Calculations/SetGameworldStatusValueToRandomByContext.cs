/*
 * Sets a gameworld status value to a random number. The id, lower bound and upper bound are all
 * read from the trigger activity context, and the bounds may come in either order. The draw uses
 * the activity's random number generator, and the result targets the gameworld's environment
 * entity.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    /// <summary>
    /// A sourcecalculation that sets a game world status value to a random value.
    /// </summary>
    public class SetGameworldStatusValueToRandomByContext : ASourceCalculation
    {
        [FullSerializer.fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get { yield return TriggerActivity.ContextEntries.StatusValueId; yield return TriggerActivity.ContextEntries.MinValue; yield return TriggerActivity.ContextEntries.MaxValue;} }
        
        [UsedImplicitly]
        public SetGameworldStatusValueToRandomByContext()
        {
        }

        public override void ApplyTo(ActivityParameters context)
        {
            // read status value id
            int statusValueId = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.StatusValueId);
            
            // read lower bound
            float value1 = context.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity.ContextEntries.MinValue);

            // read higher bound
            float value2 = context.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity.ContextEntries.MaxValue);

            // get max and min value
            float maxValue = Math.Max(value2, value1);
            // Reversed bounds are put in order, so a min of 8 and a max of 2 behave like 2 and 8.
            float minValue = Math.Min(value2, value1);
            
            // get value distance
            float distance = maxValue - minValue;

            float randomValue;
            if (distance != 0f)
            {
                // generate random value within bounds
                randomValue = (float)(context.RandomNumberGenerator.GetRandomUnsignedInt() % ((double)distance + 1)) + minValue;
            }
            else
            {
                // Equal bounds skip the draw and use that bound directly.
                randomValue = minValue;
            }
            
            context.ResultBuilder.AddSourceResult(
                new SetGameworldStatusValueCalculationResult(statusValueId, randomValue,
                    context.GameworldInstance.EnvironmentEntity));
        }
    }
}
