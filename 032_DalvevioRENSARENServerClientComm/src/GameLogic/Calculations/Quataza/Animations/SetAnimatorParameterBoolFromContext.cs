/*
 * Produces an animator change that sets one bool parameter on the target entity from
 * trigger-activity context values. The parameter name comes from Parameter when configured, else
 * from the context, and the value is parsed from a context string. RequiredContextEntries lists
 * the same entry names that GenerateCalculationResult reads.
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
    public class SetAnimatorParameterBoolFromContext : ASharedEntityCalculation
    {

        /// <summary>
        /// Context key for the bool value; it is read as a string, not a number.
        /// </summary>
        public string ContextEntryValue { get; set; } = ContextEntries.AnimatorValueBool;

        [UsedImplicitly] // Used by XML serialization
        public SetAnimatorParameterBoolFromContext()
        {
        }

        /// <summary>
        ///     Optional AnimatorParameterBool...
        /// </summary>
        public AnimatorParameterBool Parameter { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // Yields null instead of skipping when Parameter is configured, so there are
                // always two items.
                yield return Parameter == null ? ContextEntries.AnimatorParameterBool : null;

                yield return ContextEntryValue;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            var activityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;

            // A configured parameter takes priority over the name stored in the context.
            var animatorParameter = Parameter
                                    ?? new AnimatorParameterBool(
                                        activityContext.GetString(ContextEntries.AnimatorParameterBool));

            // This is an ordinal, case-sensitive match: only exactly "true" gives true, so "True",
            // "1" or any other text gives false.
            var animatorParameterValue = activityContext.GetString(ContextEntryValue) == "true";

            return
                new ChangeAnimatorParametersCalculationResult(entity,
                    new IAnimatorChange[]
                    {
                        new AnimatorParameterChangeBool(animatorParameter, animatorParameterValue)
                    });
        }
    }
}
