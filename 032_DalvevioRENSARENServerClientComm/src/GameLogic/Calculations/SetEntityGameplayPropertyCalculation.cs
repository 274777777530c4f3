/*
 * Sets one boolean gameplay property on entities. The calculation builds, for each entity it is
 * handed, a result carrying the configured PropertyId and Value. ApplySingleStateChange writes
 * that flag into the target's GameplayPropertiesComponent. CreateVisualizationItem then reports a
 * gameplay-properties visual update for the same target.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetEntityGameplayPropertyCalculation : ASharedEntityCalculation
    {
        public bool Value { get; set; }
        public int PropertyId { get; set; }

        /// <summary>
        /// Marked as used implicitly, so tooling does not flag the empty constructor as unused.
        /// </summary>
        [UsedImplicitly]
        public SetEntityGameplayPropertyCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new SetEntityGameplayPropertyResult(entity, Value, PropertyId);
        }
    }

    public class SetEntityGameplayPropertyResult : ACalculationResult
    {
        private readonly int mPropertyId;
        private readonly bool mValue;

        /// <summary>
        /// Holds the component found in the last ApplySingleStateChange; nothing else in this class
        /// reads it.
        /// </summary>
        private GameplayPropertiesComponent mGameplayPropertiesComponent;
 
        public SetEntityGameplayPropertyResult(Entity target, bool value, int propertyId) : base(target)
        {
            mValue = value;
            mPropertyId = propertyId;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Expects Target to carry a GameplayPropertiesComponent; this method has no fallback
            // when it is absent.
            mGameplayPropertiesComponent = entitySystem.GetComponent<GameplayPropertiesComponent>(Target);
            mGameplayPropertiesComponent.ChangeProperty(mPropertyId,mValue);
            return ControlFlowResult.Continue;
        }

        public override GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Built from Target alone, with no check that the state change has run.
            return visualizationItemFactory.CreateGameplaypropertiesChangesUpdateVisualStateVisualizationItem(Target);
        }
    }
}
