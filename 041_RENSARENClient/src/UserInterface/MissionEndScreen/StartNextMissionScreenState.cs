namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.Tutorial;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

    /// <summary>
    /// The last mission end screen, which shows nothing of its own. A won scripted mission that
    /// names a trigger for after its debriefing has that trigger fired (with the meta gameplay
    /// instance as its context) once the mission has shut down, before the usual return to the main
    /// menu. Then the sequence moves on at once, which ends the mission end screens.
    /// </summary>
    internal class StartNextMissionScreenState : AMissionEndScreenState
    {
        private readonly MatchOutcomeType mMatchOutcomeType;
        private readonly ulong? mTriggerIdForDebriefing;
        private readonly IReactiveTutorialSystem mTutorialSystem;
        private readonly IMissionEndTransitionController mMissionEndTransitionController;
        private readonly IMetaGameplayInstance mMetaGameplayInstance;

        public StartNextMissionScreenState(IMissionEndScene missionEndSceneLogic, Action continueAction, MatchOutcomeType matchOutcomeType, ulong? triggerIdForDebriefing, IReactiveTutorialSystem tutorialSystem, IMissionEndTransitionController missionEndTransitionController, IMetaGameplayInstance metaGameplayInstance) : base(missionEndSceneLogic, continueAction)
        {
            mMatchOutcomeType = matchOutcomeType;
            mTriggerIdForDebriefing = triggerIdForDebriefing;
            mTutorialSystem = tutorialSystem;
            mMissionEndTransitionController = missionEndTransitionController;
            mMetaGameplayInstance = metaGameplayInstance;
        }

        public override void Show()
        {
            if (IsShown)
                return;

            IsShown = true;
            // The enemy dropping out is a won match as well.
            bool isWon = mMatchOutcomeType == MatchOutcomeType.Win || mMatchOutcomeType == MatchOutcomeType.DropoutEnemy;
            if (isWon && mTriggerIdForDebriefing.HasValue)
            {
                ulong triggerId = mTriggerIdForDebriefing.Value;
                mMissionEndTransitionController.SetCustomTransition(() => mTutorialSystem.Fire(triggerId, mMetaGameplayInstance), null);
            }
            OnContinueButtonClick(null, null);
        }

        public override void Hide()
        {
        }

        public override void Dispose()
        {
        }
    }
}
