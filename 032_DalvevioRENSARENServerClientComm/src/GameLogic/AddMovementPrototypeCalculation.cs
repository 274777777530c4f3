/*
 * Equips an entity with the movement cost evaluator T together with a
 * NoConversionActionCostConverter by queuing two add-component results. Used as an activity, it
 * targets the source through AddSourceResult. Used as an entity calculation, it targets the
 * parameters' target through AddEntityResult. Nothing changes until the built queue is applied.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public abstract class AddMovementPrototypeCalculation<T> : AnEntityCalculation,
        ISourceCalculation,
        ICalculation<ActivityParameters>
        where T : IActionCostEvaluator, new()
    {
        [UsedImplicitly]
        public AddMovementPrototypeCalculation()
        {
        }

        public void ApplyTo(ActivityParameters activityContext)
        {
            activityContext.ResultBuilder.AddSourceResult(
                new AddComponentCalculationResult<T>(activityContext.Source));
            activityContext.ResultBuilder.AddSourceResult(
                new AddComponentCalculationResult<NoConversionActionCostConverter>(
                    activityContext.Source));
        }

        public bool UseSourceEntityAsSkillCenter()
        {
            return false;
        }

        /// <summary>
        /// fsIgnore keeps FullSerializer from serializing this property. Because new hides the base
        /// member, callers holding a base-type reference see the base version, not this empty one.
        /// </summary>
        [fsIgnore]
        public new IEnumerable<string> RequiredContextEntries
        {
            get { yield break; }
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            parameters.ResultBuilder.AddEntityResult(
                parameters.Target,
                new AddComponentCalculationResult<T>(parameters.Target));
            parameters.ResultBuilder.AddEntityResult(
                parameters.Target,
                new AddComponentCalculationResult<NoConversionActionCostConverter>(
                    parameters.Target));
        }
    }
}
