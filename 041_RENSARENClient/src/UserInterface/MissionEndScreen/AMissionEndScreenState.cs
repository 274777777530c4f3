namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

    /// <summary>
    /// Base of the steps of the end sequence. Every step shares the one mission end scene, and its
    /// continue button hands over to the next step through the continue action.
    /// </summary>
    internal abstract class AMissionEndScreenState : IMissionEndScreenState
    {
        private readonly Action mContinueAction;

        protected AMissionEndScreenState(IMissionEndScene missionEndSceneLogic, Action continueAction)
        {
            MissionEndSceneLogic = missionEndSceneLogic;
            mContinueAction = continueAction;
        }

        /// <summary>
        /// The scene whose panels the steps show.
        /// </summary>
        protected IMissionEndScene MissionEndSceneLogic { get; private set; }

        /// <summary>
        /// Set by the steps once their panels are up, so a repeated Show sets nothing up twice.
        /// </summary>
        protected bool IsShown { get; set; }

        /// <summary>
        /// Shows the shared scene; the steps then show their own panels on it.
        /// </summary>
        public virtual void Show()
        {
            MissionEndSceneLogic.Show();
        }

        public abstract void Hide();

        public abstract void Dispose();

        /// <summary>
        /// Click handler for a step's continue button: moves the sequence on.
        /// </summary>
        protected void OnContinueButtonClick(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            if (mContinueAction != null)
                mContinueAction();
        }
    }
}
