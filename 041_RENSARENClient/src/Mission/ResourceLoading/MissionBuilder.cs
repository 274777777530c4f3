/*
 * Runs mission build steps one after another as a chain. Each added step is wired so that
 * finishing it executes the next step, and the last step calls the finish callback given to the
 * constructor. Steps are linked as they are added, and Start begins the chain at the first step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public class MissionBuilder : Interfaces.Mission.ResourceLoading.IMissionBuilder
    {
        private readonly Action mOnFinishedCallback;
        private readonly List<Interfaces.Mission.ResourceLoading.IMissionBuildStep> mLoadingStages;

        public MissionBuilder(Action onBuilderFinished, IMissionBuilderContext context)
        {
            mOnFinishedCallback = onBuilderFinished;
            mLoadingStages = new List<Interfaces.Mission.ResourceLoading.IMissionBuildStep>();
            Context = context;
        }

        #region IsMissionBuilder implementation

        /// <summary>
        /// Relinks the chain. The previous last step now continues into the new step's Execute, and
        /// the new step points at the finish callback until another step is added after it.
        /// </summary>
        public void AddStep(Interfaces.Mission.ResourceLoading.IMissionBuildStep missionBuildStep)
        {
            var lastBuildStep = mLoadingStages.LastOrDefaultAotCompatible();
            if (lastBuildStep != null)
                lastBuildStep.SetFollowingState(missionBuildStep.Execute);

            missionBuildStep.SetFollowingState(mOnFinishedCallback);
            mLoadingStages.Add(missionBuildStep);
        }

        public void Start()
        {
            if (mLoadingStages.Count == 0)
                throw new InvalidOperationException("No build steps found!");

            mLoadingStages.First().Execute();
        }

        #endregion

        #region IsMissionBuilder implementation

        public IMissionBuilderContext Context { get; private set; }

        #endregion
    }
}
