/*
 * Reads a timeline prefab name from the trigger activity context and adds it as one source result.
 * RequiredContextEntries lists that key, so the context is expected to hold it before ApplyTo
 * runs. ApplyTo wraps the name in a TimelineCalculationResult, along with a fresh Guid, the
 * activity's source, executing entity, both target positions and the workspace trajectory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ExecuteTimelineFromContextCalculation : ASourceCalculation
    {
        #region Properties

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            // A new one-element array is built on each get; it names the only context key that
            // ApplyTo reads.
            get { return new string[] { TriggerActivity.ContextEntries.TimelinePrefab }; }
        }

        #endregion

        #region Construction

        [UsedImplicitly]
        public ExecuteTimelineFromContextCalculation()
        {
        }

        #endregion

        #region Methods

        public override void ApplyTo(ActivityParameters activityContext)
        {
            string timelinePrefab = activityContext.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TimelinePrefab);
            // Guid.NewGuid gives each call its own id, so running the same timeline twice yields
            // two distinct results; the null arguments are passed as null.
            activityContext.ResultBuilder.AddSourceResult(new TimelineCalculationResult(Guid.NewGuid(), activityContext.Source, null, activityContext.ExecutingEntity,
                                                                                        activityContext.TargetPosition, activityContext.OriginalTargetPosition,
                                                                                        activityContext.SourceWorkspace.TrajectoryResult, timelinePrefab, activityContext, null, null));
        }

        #endregion
    }
}
