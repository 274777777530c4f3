/*
 * Produces an animator change that sets one float parameter on the target entity. The parameter
 * comes from Parameter or, when that is null, from a name in the trigger-activity context. The
 * value is the numeric context entry named by ContextEntryValue, read as a float.
 * RequiredContextEntries must name the same entries the result step reads.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Animations
{
    public class SetAnimatorParameterFloatFromContext : ASharedEntityCalculation
    {

        /// <summary>
        /// Context key for the float value; defaults to the shared float-value key.
        /// </summary>
        public string ContextEntryValue { get; set; } = ContextEntries.AnimatorValueFloat;

        [UsedImplicitly] // Used by XML serialization
        public SetAnimatorParameterFloatFromContext()
        {
        }

        /// <summary>
        ///     Optional AnimatorParameterFloat;...
        /// </summary>
        public AnimatorParameterFloat Parameter { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // A null item stands in place of the parameter-name key when Parameter is set, so
                // two items are always yielded.
                yield return Parameter == null ? ContextEntries.AnimatorParameterFloat : null;

                yield return ContextEntryValue;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            var activityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;

            var animatorParameter = Parameter
                                    ?? new AnimatorParameterFloat(
                                        activityContext.GetString(ContextEntries.AnimatorParameterFloat));

            // Read through GetNumberAsFloat, the same accessor the float context expression uses.
            var animatorParameterValue = activityContext.GetNumberAsFloat(ContextEntryValue);

            return
                new ChangeAnimatorParametersCalculationResult(entity,
                    new IAnimatorChange[] {new AnimatorParameterChangeFloat(animatorParameter, animatorParameterValue)});
        }
    }
}
