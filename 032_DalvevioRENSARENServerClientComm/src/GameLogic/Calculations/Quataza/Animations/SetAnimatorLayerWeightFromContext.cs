/*
 * Builds an animator change that sets one layer's weight on the target entity. The weight comes
 * from the trigger-activity context, and so does the layer when none is configured.
 * RequiredContextEntries announces the entry names that GenerateCalculationResult will read, so
 * the two must stay in step when either changes.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Animations
{
    public class SetAnimatorLayerWeightFromContext : ASharedEntityCalculation
    {

        /// <summary>
        /// Name of the context entry holding the weight; it defaults to the shared layer-weight key
        /// but can be reassigned.
        /// </summary>
        public string ContextEntryValue { get; set; } = ContextEntries.AnimatorValueLayerWeight;

        [UsedImplicitly] // Used by XML serialization
        public SetAnimatorLayerWeightFromContext()
        {
        }

        /// <summary>
        ///     Optional ContextEntryAnimatorLayer...
        /// </summary>
        public AnimatorLayer Parameter { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // With Parameter set, a null is yielded rather than nothing, so the sequence
                // always has two items.
                yield return Parameter == null ? ContextEntries.AnimatorLayer : null;

                yield return ContextEntryValue;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            var activityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;

            // A configured layer wins; otherwise the layer name comes from the context.
            var animatorLayer = Parameter
                                ?? new AnimatorLayer(activityContext.GetString(ContextEntries.AnimatorLayer));

            var animatorLayerWeight =
                activityContext.GetNumberAsFloat(ContextEntryValue);

            return
                new ChangeAnimatorParametersCalculationResult(entity,
                    new IAnimatorChange[] {new AnimatorLayerWeightChange(animatorLayer, animatorLayerWeight)});
        }
    }
}
