/*
 * Base class for mission build steps. Each step keeps the shared builder context and a
 * continuation set through SetFollowingState. Subclasses implement Execute and, when their work is
 * done, invoke OnFinishedCallback to move on to the next step.
 */
using System;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public abstract class AMissionBuildStep : Interfaces.Mission.ResourceLoading.IMissionBuildStep
    {
        #region Properties

        protected Action OnFinishedCallback { get; set; }
        protected IMissionBuilderContext Context { get; set; }

        #endregion

        #region Constructor

        protected AMissionBuildStep(IMissionBuilderContext context)
        {
            Context = context;
        }

        #endregion

        #region Implementation of Interfaces.Mission.ResourceLoading.IMissionBuildStep

        public void SetFollowingState(Action onFinishedCallback)
        {
            OnFinishedCallback = onFinishedCallback;
        }

        public abstract void Execute();

        #endregion
    }
}
