/*
 * Turns the source toward a target position, and works both as a source calculation and as an
 * entity calculation. Both ApplyTo overloads share CreateCalculationResults. It picks the original
 * or current target position and one of two rotation timeline prefabs. It returns a timeline
 * result followed by a look-at result for the source. The source-level overload passes a null
 * target entity and adds source results; the entity-level overload passes its target and files the
 * results under it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;
using Math = System.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SourceLookAtTargetPositionCalculation : Gameworld.AnEntityCalculation, ISourceCalculation, ICalculation<ActivityParameters>, ITooltipInformationSource, ISelectionInformationSource, IRequiredContextEntries
    {
        /// <summary>
        /// A shared empty array, so every timeline result is created without context providers and
        /// without a new allocation per call.
        /// </summary>
        private static readonly EntityCalculations.TimelineContext.ITimelineContextProvider[] sEmptyContextProviders = new EntityCalculations.TimelineContext.ITimelineContextProvider[0];
        public bool UseOriginalTargetPosition { get; set; }
        /// <summary>
        /// Defaults to true, which picks the first rotation timeline prefab; false picks the
        /// NoBlock variant.
        /// </summary>
        public bool WaitForIt { get; set; } = true;

        /// <summary>
        /// Marked fsIgnore so FullSerializer skips it; the list is always empty, so no context
        /// entries are required.
        /// </summary>
        [fsIgnore]
        public IEnumerable<string> RequiredContextEntries { get; } = new string[0];

        [UsedImplicitly]
        public SourceLookAtTargetPositionCalculation()
        {
            
        }

        public void ApplyTo(ActivityParameters activityParameters)
        {
            foreach (var result in CreateCalculationResults(activityParameters, null))
            {
                activityParameters.ResultBuilder.AddSourceResult(result);
            }
        }
        /// <summary>
        /// Returns false unconditionally, so the source entity is never reported as the skill
        /// center.
        /// </summary>
        public bool UseSourceEntityAsSkillCenter()
        {
            return false;
        }

        public override void ApplyTo(Gameworld.EntityCalculationParameters activityContext)
        {
            foreach (var result in CreateCalculationResults(activityContext, activityContext.Target))
            {
                activityContext.ResultBuilder.AddEntityResult(activityContext.Target, result);
            }
        }

        private Gameworld.ICalculationResult[] CreateCalculationResults(ICalculationParameters activityParameters, Entity targetEntity)
        {
            // The same flag is also passed to the timeline as its UseOriginalTargetPosition
            // parameter.
            var targetPosition = UseOriginalTargetPosition ? activityParameters.OriginalTargetPosition : activityParameters.TargetPosition;
            var timelinePrefab = WaitForIt ? "Timelines/General/RotateSourceTowardsTargetTimeline" : "Timelines/General/RotateSourceTowardsTargetNoBlockTimeline";
            var timelineParameters = new Dictionary<string, object> {{"UseOriginalTargetPosition", UseOriginalTargetPosition}};

            return new Gameworld.ICalculationResult[]
            {
                TimelineCalculation.CreateTimelineCalculationResult(activityParameters, targetEntity, targetPosition, timelinePrefab, sEmptyContextProviders, timelineParameters),
                new LookAtPositionCalculationResult(activityParameters.Source, targetPosition, false)
            };
        }
    }
}
