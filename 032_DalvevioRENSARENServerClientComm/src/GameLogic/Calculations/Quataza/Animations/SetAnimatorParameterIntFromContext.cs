/*
 * Int variant of the context-driven animator parameter steps. It resolves an int parameter, either
 * configured or named in the trigger-activity context, and pairs it with the numeric context entry
 * ContextEntryValue read as an int. Both are wrapped in a single-change result for the target
 * entity. The entry names listed by RequiredContextEntries match the ones read here.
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
    public class SetAnimatorParameterIntFromContext : ASharedEntityCalculation
    {

        /// <summary>
        /// Context key for the int value; it can be overridden per instance.
        /// </summary>
        public string ContextEntryValue { get; set; } = ContextEntries.AnimatorValueInt;

        [UsedImplicitly] // Used by XML serialization
        public SetAnimatorParameterIntFromContext()
        {
        }

        /// <summary>
        ///     Optional AnimatorParameterInt;...
        /// </summary>
        public AnimatorParameterInt Parameter { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // Always two items: null for the name key when Parameter is configured, then the
                // value key.
                yield return Parameter == null ? ContextEntries.AnimatorParameterInt : null;

                yield return ContextEntryValue;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            var activityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;

            var animatorParameter = Parameter
                                    ?? new AnimatorParameterInt(
                                        activityContext.GetString(ContextEntries.AnimatorParameterInt));

            // Read through GetNumberAsInt, as the int context expression does, and passed
            // unchanged into the change.
            var animatorParameterValue = activityContext.GetNumberAsInt(ContextEntryValue);

            return
                new ChangeAnimatorParametersCalculationResult(entity,
                    new IAnimatorChange[] {new AnimatorParameterChangeInt(animatorParameter, animatorParameterValue)});
        }
    }
}
