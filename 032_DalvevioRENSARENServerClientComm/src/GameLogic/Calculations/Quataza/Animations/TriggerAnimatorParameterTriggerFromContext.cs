/*
 * Fires one animator trigger on the target entity. A trigger carries no value, so unlike the
 * set-parameter steps only the trigger's name may come from the trigger-activity context, and only
 * when Parameter is null. The resulting change list holds the single trigger change.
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
    public class TriggerAnimatorParameterTriggerFromContext : ASharedEntityCalculation
    {

        [UsedImplicitly] // Used by XML serialization
        public TriggerAnimatorParameterTriggerFromContext()
        {
        }

        /// <summary>
        ///     Optional AnimatorParameterTrigger...
        /// </summary>
        public AnimatorParameterTrigger Parameter { get; set; }

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // The sole item is the trigger-name key, or null when Parameter is configured; no
                // value key is needed.
                yield return Parameter == null ? ContextEntries.AnimatorTrigger : null;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            var activityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;

            // A configured trigger wins; otherwise the name is read from the context's trigger
            // entry.
            var animatorParameter = Parameter
                                    ?? new AnimatorParameterTrigger(
                                        activityContext.GetString(ContextEntries.AnimatorTrigger));


            // No value is passed to the change, since a trigger only needs to be fired.
            return
                new ChangeAnimatorParametersCalculationResult(entity,
                    new IAnimatorChange[]
                    {
                        new AnimatorParameterChangeTrigger(animatorParameter)
                    });
        }
    }
}
