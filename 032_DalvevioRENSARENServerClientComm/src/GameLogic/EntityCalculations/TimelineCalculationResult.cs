/*
 * Result of a timeline calculation that gathers everything a timeline visualization needs.
 * Building it creates a context seeded with the visual parameters and lets each provider read from
 * the calculation parameters. Applying the state change then lets each provider add entries from
 * the live gameworld, and the visualization item is made from the ids, entities, positions, prefab
 * and that filled context. CreateVisualizationItem sees only what has been added so far, so it
 * relies on ApplySingleStateChange having run first.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class TimelineCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Provider objects are shared with the TimelineCalculation's list, so any state a provider
        /// keeps between FromCalculationParameters and Provide lives on that shared object.
        /// </summary>
        private readonly TimelineContext.ITimelineContextProvider[] mContextProviders;
        private readonly Entity mExecutingEntity;
        private readonly Guid mID;
        private readonly IntVector2D mOriginalTargetPosition;
        private readonly Entity mSource;
        private readonly Entity mTarget;
        private readonly IntVector2D mTargetPosition;
        private readonly string mTimelinePrefab;
        private readonly TrajectoryResult mTrajectoryResult;
        private readonly Dictionary<string, Object> mVisualParameters;
        /// <summary>
        /// Created once in the constructor; providers add to it, and it is passed as-is to the
        /// visualization factory.
        /// </summary>
        private TimelineContext.TimelineCalculationContext mContext;

        /// <summary>
        /// Only the target goes to the base class; all other arguments are stored in this object's
        /// own fields.
        /// </summary>
        public TimelineCalculationResult(Guid id, Entity source, Entity target, Entity executingEntity, IntVector2D targetPosition, IntVector2D originalTargetPosition, TrajectoryResult trajectoryResult, string timelinePrefab, ICalculationParameters calculationParameters, TimelineContext.ITimelineContextProvider[] contextProviders = null, Dictionary<string, Object> visualParameters = null)
            : base(target)
        {
            mID = id;
            mSource = source;
            mTarget = target;
            mExecutingEntity = executingEntity;
            mTargetPosition = targetPosition;
            mOriginalTargetPosition = originalTargetPosition;
            mTrajectoryResult = trajectoryResult;
            mContextProviders = contextProviders;
            mVisualParameters = visualParameters;
            mTimelinePrefab = timelinePrefab;

            // The context must exist before the loop below, because FromCalculationParameters
            // writes into it.
            mContext = new TimelineContext.TimelineCalculationContext(mVisualParameters);

            // First phase: each provider reads the calculation parameters while they are still
            // available at construction time.
            if (contextProviders != null)
                foreach (TimelineContext.ITimelineContextProvider contextProvider in contextProviders)
                    contextProvider.FromCalculationParameters(mContext, calculationParameters);
        }

        /// <summary>
        /// Changes no game state itself; it only lets providers fill the context and always returns
        /// Continue.
        /// </summary>
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Second phase, in list order: because Get returns the first matching entry, an
            // earlier provider's entry of a given type wins over a later one.
            if ((mContextProviders != null) && (mContextProviders.Length > 0))
                for (int i = 0; i < mContextProviders.Length; i++)
                    mContextProviders[i].Provide(mContext, mSource, mTarget, mExecutingEntity, gameworldInstance, mTrajectoryResult);

            return ControlFlowResult.Continue;
        }

        /// <summary>
        /// Hands over the context as it is at this moment, so entries added after this call are not
        /// seen by that visualization.
        /// </summary>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateTimelineVisualization(mID, mSource, mTarget, mTargetPosition, mOriginalTargetPosition, mTimelinePrefab, mContext);
        }

        public override String ToString()
        {
            return String.Format("{0}('{1}')", "TimelineCalculationResult", mTimelinePrefab);
        }
    }
}
