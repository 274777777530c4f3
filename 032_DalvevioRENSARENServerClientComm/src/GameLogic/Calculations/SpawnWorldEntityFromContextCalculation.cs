/*
 * Spawns a world object at the activity's target position. The item id is read from the trigger
 * activity context, and the whole context is handed on to the spawn result.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SpawnWorldEntityFromContextCalculation : ASpawnCalculation
    {
        /// <summary>
        /// Unlike the iterator-based lists in the other calculations, this array is built once per
        /// instance and returned on each read. FullSerializer skips it.
        /// </summary>
        [FullSerializer.fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get; } =  new string[] { TriggerActivity.ContextEntries.JanItemId };
        
        [UsedImplicitly]
        public SpawnWorldEntityFromContextCalculation()
        {
            
        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            var janItemId = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.JanItemId);
            activityContext.ResultBuilder.AddSourceResult(new SpawnWorldObjectCalculationResult(janItemId, activityContext.TargetPosition, activityContext.SourceWorkspace.TriggerActivityContext));
        }
    }
}
