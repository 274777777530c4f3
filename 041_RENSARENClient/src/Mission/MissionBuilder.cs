using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Mission.ResourceLoading;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Runs the campaign mission's build steps as a chain: each step calls the next when it has
    /// finished. The last step ends the build itself (StartMissionBuildStep announces the ready
    /// mission), so no finish callback follows it.
    /// </summary>
    public class MissionBuilder : IMissionBuilder
    {
        private readonly List<IMissionBuildStep> mBuildSteps = new List<IMissionBuildStep>();

        public void Add(IMissionBuildStep missionBuildStep)
        {
            // The previous last step is rewired to the new step, keeping the chain in insertion
            // order; the new step ends the chain until another one is added.
            var lastBuildStep = mBuildSteps.LastOrDefault();
            if (lastBuildStep != null)
                lastBuildStep.SetFollowingState(missionBuildStep.Execute);

            missionBuildStep.SetFollowingState(() => { });
            mBuildSteps.Add(missionBuildStep);
        }

        public void Start()
        {
            if (mBuildSteps.Count == 0)
                throw new InvalidOperationException("No build steps found!");

            mBuildSteps.First().Execute();
        }

        /// <summary>
        /// Drops the steps, so they and the context they hold can be collected once the mission is
        /// built.
        /// </summary>
        public void Dispose()
        {
            mBuildSteps.Clear();
        }
    }
}
