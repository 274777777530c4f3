/*
 * Tracks an AI agent's progress along a patrol route. Each runtime patrol point is wrapped in a
 * PatrolPoint, one point is kept current, and the helper moves to the linked next point once the
 * current one has finished its activities and the agent is within its radius. The route ID, the
 * current and last point IDs and the activity index are written to the agent's
 * AIAgentPatrolRouteDataComponent. The constructor reads them back, so a helper rebuilt for the
 * same agent resumes where it left off. Execution counts for Once-mode points live in the shared
 * PatrolRouteRuntimeDataComponent. UpdateAgentPosition needs a route already set, by that restore
 * or by SetPatrolRoute, because it reads the point list they build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public class PatrolRouteHelper
    {
        /// <summary>
        /// Adds route-specific state to the shared guard/patrol point base. The activity index and
        /// group indices come from the agent data component, while the execution count is held
        /// locally and, in Once mode, mirrored into per-point runtime data.
        /// </summary>
        public sealed class PatrolPoint : AGuardAndPatrolPoint<RuntimePatrolPoint>
        {
            private readonly PatrolRouteRuntimeDataComponent.PatrolPointRuntimeData mRuntimeData;

            protected override int mActivityExecutionCount { get; set; }

            /// <summary>
            /// Lives in the agent component rather than in this object, so it survives when the
            /// helper and its PatrolPoint wrappers are rebuilt.
            /// </summary>
            protected override int mActivityIndexListIndex
            {
                get { return mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointActivityIndexListIndex; }
                set { mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointActivityIndexListIndex = value; }
            }

            protected override List<int> ActivityGroupIndices
            {
                get { return mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointActivityGroupIndices; }
            }

            public PatrolPoint(RuntimePatrolPoint runtimePatrolPoint, AIAgentContext aiAgentContext, IRandomNumberGenerator randomNumberGenerator, PatrolRouteRuntimeDataComponent.PatrolPointRuntimeData runtimeData)
                : base(runtimePatrolPoint, aiAgentContext, randomNumberGenerator)
            {
                mRuntimeData = runtimeData;

                // Seeded from runtime data so a Once point remembers how often it ran, even across
                // helper instances.
                mActivityExecutionCount = mRuntimeData.ExecutionCount;
            }

            /// <summary>
            /// Runs after a round of activities. In Repeated mode the count stays local and is
            /// reset on activation; in Once mode it is written back, so the persisted count grows,
            /// e.g. 2 becomes 3.
            /// </summary>
            protected override void OnActivitiesExectued()
            {
                mActivityExecutionCount++;

                switch (mRuntimeGuardAndPatrolPoint.ExecutionCountMode)
                {
                    case GuardAndPatrolPointExecutionCountMode.Repeated:
                        break;

                    case GuardAndPatrolPointExecutionCountMode.Once:
                        mRuntimeData.ExecutionCount = mActivityExecutionCount;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            public float DistanceToSquared(IntVector2D position)
            {
                // Squared distance avoids a square root; InRange compares it against a squared
                // radius.
                return position.DistanceToSquared(Position);
            }

            public bool InRange(IntVector2D position)
            {
                // The boundary counts as in range: with MaximumDistance 3, a squared distance of 9
                // is in range and 10 is not.
                return DistanceToSquared(position) <= MaximumDistance * MaximumDistance;
            }

            /// <summary>
            /// SetCurrentPatrolPoint calls this after clearing the agent component's point values,
            /// so the index written here is not wiped afterwards.
            /// </summary>
            public void BecameActive()
            {
                InitSelectedActivityRefs();

                switch (mRuntimeGuardAndPatrolPoint.ExecutionCountMode)
                {
                    case GuardAndPatrolPointExecutionCountMode.Repeated:
                        mActivityExecutionCount = 0;
                        break;

                    case GuardAndPatrolPointExecutionCountMode.Once:
                        mActivityExecutionCount = mRuntimeData.ExecutionCount;
                        if (ActivityGroupIndices.Count > 0)
                            mActivityIndexListIndex = (mActivityExecutionCount - 1) % ActivityGroupIndices.Count;
                        UpdateSelectedActivityRefs();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private readonly AIAgentContext mAIAgentContext;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        /// <summary>
        /// Rebuilt by SetPatrolRoute, with one wrapper per runtime point in route order.
        /// </summary>
        private List<PatrolPoint> mPatrolPoints;
        private RuntimePatrolRoute mRuntimePatrolRoute;
        private PatrolPoint mCurrentPatrolPoint;
        /// <summary>
        /// -1 means there is no current point; otherwise it is the distance to the edge of the
        /// current point's radius, never below 0.
        /// </summary>
        private float mDistanceToPatrolPoint;
        private readonly PatrolRouteRuntimeDataComponent mPatrolRouteRuntimeDataComponent;
        /// <summary>
        /// Assigned through LastPatrolPoint so that the agent component stays in sync.
        /// </summary>
        private PatrolPoint mLastPatrolPoint;

        public RuntimePatrolRoute RuntimePatrolRoute
        {
            get { return mRuntimePatrolRoute; }
        }

        public PatrolPoint CurrentPatrolPoint
        {
            get { return mCurrentPatrolPoint; }
        }

        public float DistanceToNextPatrolPoint
        {
            get { return mDistanceToPatrolPoint; }
        }

        /// <summary>
        /// The setter mirrors the ID into the agent data component, and an empty string stands for
        /// no point.
        /// </summary>
        private PatrolPoint LastPatrolPoint
        {
            get { return mLastPatrolPoint; }
            set
            {
                mLastPatrolPoint = value;
                mAIAgentContext.AIAgentPatrolRouteDataComponent.LastPatrolPointID = value != null ? value.ID : string.Empty;
            }
        }

        // ReSharper disable once TooManyDeclarations
        public PatrolRouteHelper(AIAgentContext aiAgentContext, IRandomNumberGenerator randomNumberGenerator,
            PatrolRouteRuntimeDataComponent patrolRouteRuntimeDataComponent)
        {
            mRandomNumberGenerator = randomNumberGenerator;
            mPatrolRouteRuntimeDataComponent = patrolRouteRuntimeDataComponent;
            mAIAgentContext = aiAgentContext;

            // Runs during construction, so the helper may already hold a route and a current point
            // before the first UpdateAgentPosition.
            CheckForPreExistingPatrolRoute();
        }

        /// <summary>
        /// Restores state saved in the agent component. The route is looked up by ID among the
        /// routes of all area-of-interest triggers; if it is gone, the route values are cleared. If
        /// the saved point is gone, the point values are cleared and UpdateAgentPosition chooses a
        /// point later.
        /// </summary>
        private void CheckForPreExistingPatrolRoute()
        {
            string patrolRouteID = mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolRouteID;

            if (!string.IsNullOrEmpty(patrolRouteID))
            {
                //check if the current patrol route exists
                RuntimePatrolRoute patrolRoute =
                    mAIAgentContext.GameworldInstance.AreaOfInterestController.RuntimeAreaOfInterestTriggers.SelectMany(
                        a => a.RuntimePatrolRoutes).FirstOrDefault(a => a.ID == patrolRouteID);

                if (patrolRoute != null)
                {
                    //store some more information about the current patrol route
                    string currentPatrolPointID = mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointID;
                    // Both IDs are read before SetPatrolRoute, because that call clears the route
                    // values and overwrites LastPatrolPointID with an empty string.
                    string lastPatrolPointID = mAIAgentContext.AIAgentPatrolRouteDataComponent.LastPatrolPointID;

                    //update
                    SetPatrolRoute(patrolRoute);

                    //check if the patrol point exists
                    PatrolPoint patrolPoint = mPatrolPoints.Find(a => a.ID == currentPatrolPointID);

                    //no active patrol point or last patrol point are possible
                    if (patrolPoint == null)
                    {
                        //if the current patrol point is removed and no longer exists then the new patrol point will have to be searched for
                        mAIAgentContext.AIAgentPatrolRouteDataComponent.ClearPatrolPointValues();
                    }
                    else
                    {
                        // If the saved last point no longer exists, LastPatrolPoint stays null,
                        // and UpdateAgentPosition then replaces the restored current point with
                        // the nearest one.
                        PatrolPoint lastPatrolPoint = mPatrolPoints.Find(p => p.ID == lastPatrolPointID);

                        //last patrol point may have been removed
                        if (lastPatrolPoint != null) //update the value
                            LastPatrolPoint = lastPatrolPoint;

                        //update the current patrol point
                        SetCurrentPatrolPoint(patrolPoint);
                    }
                }
                else
                    mAIAgentContext.AIAgentPatrolRouteDataComponent.ClearPatrolRouteValues();
            }
        }

        /// <summary>
        /// Does nothing when the point is unchanged, so BecameActive and the ID write happen once
        /// per switch. Passing null clears the point values without activating anything.
        /// </summary>
        private void SetCurrentPatrolPoint(PatrolPoint patrolPoint)
        {
            if (patrolPoint != mCurrentPatrolPoint)
            {
                mCurrentPatrolPoint = patrolPoint;
                // Clearing must come before BecameActive, which writes the activity index into
                // these same values.
                mAIAgentContext.AIAgentPatrolRouteDataComponent.ClearPatrolPointValues();
                if (mCurrentPatrolPoint != null)
                {
                    mCurrentPatrolPoint.BecameActive();

                    mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointID = mCurrentPatrolPoint.ID;
                }
            }
        }

        // ReSharper disable once TooManyDeclarations
        public void UpdateAgentPosition(IntVector2D agentGridPosition)
        {
            // A route without points leaves the agent with no current point.
            if (!mPatrolPoints.Any())
            {
                SetCurrentPatrolPoint(null);
                return;
            }

            if (LastPatrolPoint == null) //safe guard in case no initial patrol point was set during construction
            {
                // Picks the point closest to the agent as both the last and the current point,
                // e.g. points at squared distances 25 and 4 give the second one.
                var lastPatrolPoint = mPatrolPoints.OrderBy(a => a.Position.DistanceToSquared(agentGridPosition)).ToList().FirstOrDefault();
                LastPatrolPoint = lastPatrolPoint;
                SetCurrentPatrolPoint(lastPatrolPoint);
            }

            if (mCurrentPatrolPoint == null)
            {
                SetCurrentPatrolPoint(null);
                return;
            }

            // Advances only when the activities are done and the agent stands within the point's
            // radius. A finished point that is out of range stays current, so the agent keeps
            // walking to it.
            if (mCurrentPatrolPoint.Finished() && mCurrentPatrolPoint.InRange(agentGridPosition))
            {
                //store last point
                LastPatrolPoint = mCurrentPatrolPoint;

                //clear all information of the old active point (especially the runtimeData inside GuardAndPatrolPoint)
                mAIAgentContext.AIAgentPatrolRouteDataComponent.ClearPatrolPointValues();

                PatrolPoint finishedPatrolPoint = mCurrentPatrolPoint;
                // Cleared first so that SetCurrentPatrolPoint sees a change even when the next
                // point is this same object; a one-point loop is therefore reactivated.
                mCurrentPatrolPoint = null;
                // The next point is matched by ID in this helper's list. A missing ID, or no next
                // link at all, leaves no current point.
                if (finishedPatrolPoint.NextGuardAndPatrolPoint != null)
                    SetCurrentPatrolPoint(
                        mPatrolPoints.FirstOrDefault(a => a.ID == finishedPatrolPoint.NextGuardAndPatrolPoint.ID));
                else
                    SetCurrentPatrolPoint(null);
            }

            if (mCurrentPatrolPoint == null)
            {
                // -1 signals callers that there is no point to walk to.
                mDistanceToPatrolPoint = -1f;
                return;
            }

            // Distance is measured from the max outreach distance,
            // e.g. when two patrol points are, say, at 3 and 100 cells apart,
            // but each has a radius of 45 cells, so they actually overlap,
            // than arriving at the first patrol point should make us decide it is
            // time to walk to the next patrol point right away.
            float distance = mCurrentPatrolPoint.Position.DistanceTo(agentGridPosition) - mCurrentPatrolPoint.MaximumDistance;
            // Example: an agent 50 cells from a point with radius 45 gives 5; at 30 cells the raw
            // -15 is clamped to 0.
            mDistanceToPatrolPoint = Math.Max(0f, distance);
        }

        /// <summary>
        /// Resets all route state and rebuilds the point wrappers. The last point is reset to null,
        /// so the next UpdateAgentPosition picks the nearest point.
        /// </summary>
        public void SetPatrolRoute(RuntimePatrolRoute patrolRoute)
        {
            mRuntimePatrolRoute = patrolRoute;

            mAIAgentContext.AIAgentPatrolRouteDataComponent.ClearPatrolRouteValues();

            LastPatrolPoint = null;

            mDistanceToPatrolPoint = -1f;

            if (mRuntimePatrolRoute != null)
            {
                mAIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolRouteID = mRuntimePatrolRoute.ID;

                PatrolRouteRuntimeDataComponent.PatrolRouteRuntimeData routeRuntimeData =
                    mPatrolRouteRuntimeDataComponent[patrolRoute.ID];

                mPatrolPoints =
                    mRuntimePatrolRoute.RuntimePatrolPoints.ConvertAll(a => new PatrolPoint(a, mAIAgentContext, mRandomNumberGenerator, routeRuntimeData[a.ID]));
            }
        }
    }
}
