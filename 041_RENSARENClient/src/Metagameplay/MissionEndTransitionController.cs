/*
 * Decides where the game goes after a mission shuts down. On each shutdown it runs a one-shot
 * custom action, if one was set. It then asks an optional predicate whether to return to the main
 * menu, and goes there by default. SetCustomTransition must be called before the shutdown it is
 * meant for, because both values are cleared after use. Dispose unsubscribes from the mission
 * controller.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Metagameplay
{
    public class MissionEndTransitionController : IMissionEndTransitionController, IDisposable
    {
        private readonly IMissionController mMissionController;
        private readonly IMetaController mMetaController;
        private Action mCustomTransition;
        private Func<bool> mShouldGoToMainMenu;

        public MissionEndTransitionController(IMetaController metaController, IMissionController missionController)
        {
            mMetaController = metaController;
            mMissionController = missionController;
            mMissionController.OnMissionShutdown += OnMissionShutDown;
        }

        private void OnMissionShutDown(object sender, EventArgs e)
        {
            // The default when no predicate is set, so a mission without a custom transition
            // always ends in the main menu.
            bool goToMainMenu = true;
            if (mCustomTransition != null)
            {
                Logger.Info("MissionEndTransitionController.OnMissionShutDown(): {0} {1}", mCustomTransition.Target, mCustomTransition.Method);
                // Like the predicate, the custom action belongs to the mission that set it and runs
                // once.
                mCustomTransition();
                mCustomTransition = null;
            }

            if(mShouldGoToMainMenu != null)
            {
                // The predicate runs after the custom action, so it sees any state that action
                // changed.
                goToMainMenu = mShouldGoToMainMenu();
                mShouldGoToMainMenu = null;

            }
            if (goToMainMenu)
            {
                Logger.Info("MissionEndTransitionController.OnMissionShutDown(): ");
                mMetaController.TransitionToMainMenu();
            }
        }

        public void Dispose()
        {
            mMissionController.OnMissionShutdown -= OnMissionShutDown;
        }

        /// <summary>
        /// Either argument may be null to skip that step. A second call before shutdown replaces
        /// both values.
        /// </summary>
        public void SetCustomTransition(Action action, Func<bool> shouldGoToMainMenu)
        {
            mCustomTransition = action;
            mShouldGoToMainMenu = shouldGoToMainMenu;
        }
    }
}
