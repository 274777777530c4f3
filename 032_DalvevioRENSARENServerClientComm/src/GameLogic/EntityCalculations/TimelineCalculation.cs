/*
 * Calculation that emits a TimelineCalculationResult naming a timeline prefab, its visual
 * parameters and the context providers that will fill the timeline's context. Used as a source
 * calculation it produces a single result with no target entity, aimed at the activity's target
 * position. Used per entity it produces one result per target, aimed at the target workspace's
 * impact position when there is one. Both paths go through CreateTimelineCalculationResult, which
 * substitutes shared empty defaults for missing providers or parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class TimelineCalculation : AnEntityCalculation, ISourceCalculation, IRequiredContextEntries
    {
        /// <summary>
        /// One shared empty array handed to every result created without providers, avoiding a new
        /// allocation per result.
        /// </summary>
        private static readonly ITimelineContextProvider[] sEmptyContextProviders = new ITimelineContextProvider[0];
        /// <summary>
        /// The same dictionary instance goes to every result created without parameters, so
        /// anything written into it would appear in all of them.
        /// </summary>
        private static readonly Dictionary<string, Object> sEmptyVisualParameters = new Dictionary<string, Object>();

        public string TimelinePrefab { get; set; }

        [FullSerializer.fsProperty]
        public Dictionary<string, Object> Parameters { get; set; }

        /// <summary>
        /// Starts empty; each ApplyTo copies it into a new array, but the provider objects in that
        /// array are the same instances as in this list.
        /// </summary>
        public List<ITimelineContextProvider> ContextProviders { get; set; } = new List<ITimelineContextProvider>();

        [UsedImplicitly]
        public TimelineCalculation()
        {
        }

        /// <summary>
        /// Source path: the result is added as a source result with a null target entity.
        /// </summary>
        public void ApplyTo(ActivityParameters activityContext)
        {
            // The target position is read through the ICalculationParameters view of the activity
            // parameters.
            activityContext.ResultBuilder.AddSourceResult(CreateTimelineCalculationResult(activityContext, targetEntity: null,
                                                                                          targetPosition: ((ICalculationParameters) activityContext).TargetPosition,
                                                                                          timelinePrefab: TimelinePrefab,
                                                                                          contextProviders: ContextProviders.ToArray(),
                                                                                          visualParameters: Parameters));
        }

        /// <summary>
        /// Always true for this calculation.
        /// </summary>
        public bool UseSourceEntityAsSkillCenter()
        {
            return true;
        }

        /// <summary>
        /// Yields nothing, so this calculation demands no context entries.
        /// </summary>
        [FullSerializer.fsIgnore]
        public IEnumerable<string> RequiredContextEntries
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// Entity path: one result per call, attached to parameters.Target.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            // Without a target workspace the ?. yields null and the plain target position is used
            // instead of the impact position.
            var targetPosition = parameters.TargetWorkspace?.ImpactPosition ?? parameters.TargetPosition;

            parameters.ResultBuilder.AddEntityResult(parameters.Target, CreateTimelineCalculationResult(parameters,
                                                                                                        targetEntity: parameters.Target,
                                                                                                        targetPosition: targetPosition,
                                                                                                        timelinePrefab: TimelinePrefab,
                                                                                                        contextProviders: ContextProviders.ToArray(),
                                                                                                        visualParameters: Parameters));
        }

        /// <summary>
        /// Collects ids, entities, positions and the source workspace's trajectory into a new
        /// result; callers need a non-null SourceWorkspace, as its TrajectoryResult is read
        /// directly.
        /// </summary>
        internal static TimelineCalculationResult CreateTimelineCalculationResult(ICalculationParameters parameters,
                                                                                  Entity targetEntity,
                                                                                  IntVector2D targetPosition,
                                                                                  string timelinePrefab,
                                                                                  TimelineContext.ITimelineContextProvider[] contextProviders = null,
                                                                                  Dictionary<string, Object> visualParameters = null)
        {
            // Null providers or parameters become the shared empty defaults, so the result never
            // receives null for either.
            return new TimelineCalculationResult(id: parameters.Id,
                                                 source: parameters.Source,
                                                 executingEntity: parameters.ExecutingEntity,
                                                 target: targetEntity,
                                                 targetPosition: targetPosition,
                                                 originalTargetPosition: parameters.OriginalTargetPosition,
                                                 trajectoryResult: parameters.SourceWorkspace.TrajectoryResult,
                                                 timelinePrefab: timelinePrefab,
                                                 calculationParameters: parameters,
                                                 contextProviders: contextProviders ?? sEmptyContextProviders,
                                                 visualParameters: visualParameters ?? sEmptyVisualParameters);
        }

        /// <summary>
        /// Turns an object's public instance properties into a name-to-value dictionary via
        /// reflection; null input returns null.
        /// </summary>
        private static Dictionary<string, Object> ConvertToDictionary(Object parameters)
        {
            // Returning null here lets a caller pass the result straight on, where null parameters
            // fall back to the shared empty dictionary.
            if (parameters == null)
                return null;

            var result = new Dictionary<string, Object>();

            // Dictionary.Add throws if two reflected properties share a name.
            foreach (PropertyInfo propertyInfo in parameters.GetType().GetProperties())
                result.Add(propertyInfo.Name, propertyInfo.GetValue(parameters, null));

            return result;
        }
    }
}
