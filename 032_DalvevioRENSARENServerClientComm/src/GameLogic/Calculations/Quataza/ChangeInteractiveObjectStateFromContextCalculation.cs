/*
 * Changes the state of an interactive object chosen by a GUID from the trigger activity context,
 * rather than the entity the calculation is applied to. It reads the target state number and the
 * GUID, then scans the entities carrying a UniqueIdComponent for the first whose Id equals the
 * GUID. For that entity it builds a ChangeInteractiveObjectStateCalculationResult with the
 * entity's InteractiveObjectStateComponent.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeInteractiveObjectStateFromContextCalculation : ASharedEntityCalculation
    {
        #region Private fields

        /// <summary>
        /// Static, so all instances share one array of required keys.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            ContextEntries.GUID,
            ContextEntries.InteractiveObjectState
        };
        #endregion

        #region Public properties

        public override IEnumerable<string> RequiredContextEntries => sRequiredContextEntries;
        #endregion

        #region Constructors

        [UsedImplicitly]
        public ChangeInteractiveObjectStateFromContextCalculation()
        {
        }
        #endregion

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            var stateKey = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.InteractiveObjectState);
            var targetGuid = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.GUID);

            // A linear scan over every entity with a unique id; with no match, FirstOrDefault
            // gives a default pair whose Key is null.
            var targetEntityAndUuid = calculationParameters.EntitySystem.GetEntitiesAndComponent<UniqueIdComponent>().FirstOrDefault(c => c.Value.Id == targetGuid);
            // No entity carries the GUID, so no result is produced.
            if (targetEntityAndUuid.Key == null)
                return null;


            var targetEntity = targetEntityAndUuid.Key;

            InteractiveObjectStateComponent stateComponent = calculationParameters.EntitySystem.GetComponent<InteractiveObjectStateComponent>(targetEntity);
            return new ChangeInteractiveObjectStateCalculationResult(targetEntity, stateComponent, stateKey, true);
        }
    }
}
