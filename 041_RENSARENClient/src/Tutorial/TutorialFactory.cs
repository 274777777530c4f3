/*
 * Builds the reactive tutorial system from static trigger data, the configuration and a set of
 * controllers. CreateTutorialSystem first builds a trigger controller. That controller combines
 * the metagameplay adapter and the caller's progress controller into one composite, and it gets a
 * fresh action factory that holds the caller's mission action receiver. When the configuration
 * skips the tutorial, the same trigger controller goes to a null system told to load the last
 * trigger's id. Otherwise it goes to the real system.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Tutorial
{
    public class TutorialFactory : ITutorialFactory
    {
        private readonly IStaticData mStaticData;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly IDynamicWindowController mWindowController;
        private readonly IScriptedMissionController mScriptedMissionController;
        private readonly IMetaTutorialUserInterfaceController mUiController;
        private readonly BaseConfiguration mConfiguration;

        public TutorialFactory(
            IStaticData staticData,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
            IDynamicWindowController windowController,
            IScriptedMissionController scriptedMissionController,
            IMetaTutorialUserInterfaceController uiController,
            BaseConfiguration configuration)
        {
            mStaticData = staticData;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mWindowController = windowController;
            mScriptedMissionController = scriptedMissionController;
            mUiController = uiController;
            mConfiguration = configuration;
        }

        /// <summary>
        /// Every call makes a new composite and a new action factory, so systems built by separate
        /// calls share only the controllers held in this factory's fields.
        /// </summary>
        private ITutorialTriggerController CreateTriggerController(
            ITutorialProgressController progressController,
            bool enableTutorialSystemDebugLog,
            IMissionTutorialActionReceiver missionTutorialActionReceiver)
        {
            // The adapter is listed first, ahead of the caller's controller.
            var progressControllerComposite = new CompositeTutorialProgressController(
                new ITutorialProgressController[]
                {
                    mMetaGameplayCommunicationAdapter,
                    progressController
                });

            return new TutorialTriggerController(
                mStaticData.Globals.TutorialTriggers,
                CreateTutorialActionFactory(missionTutorialActionReceiver),
                progressControllerComposite,
                enableTutorialSystemDebugLog);
        }

        public IReactiveTutorialSystem CreateTutorialSystem(
            ITutorialProgressController progressController,
            IMissionTutorialActionReceiver missionTutorialActionReceiver)
        {
            // The trigger controller is built even when the tutorial is skipped, because the null
            // system also takes one.
            var triggerController = CreateTriggerController(
                progressController,
                mConfiguration.EnableTutorialSystemDebugLog,
                missionTutorialActionReceiver);

            if (mConfiguration.SkipTutorial)
            {
                // The savepoint is the Id of the last entry in the global trigger list, found
                // through LastAotCompatible.
                return CreateNullTutorialSystem(triggerController, mStaticData.Globals.TutorialTriggers.LastAotCompatible().Id);
            }
            
            return CreateRealTutorialSystem(triggerController);
        }

        private static IReactiveTutorialSystem CreateRealTutorialSystem(ITutorialTriggerController triggerController)
        {
            return new ReactiveTutorialSystem(
                triggerController);
        }

        private static IReactiveTutorialSystem CreateNullTutorialSystem(ITutorialTriggerController triggerController, ulong savepointToLoad)
        {
            return new NullReactiveTutorialSystem(
                triggerController,
                savepointToLoad);
        }

        /// <summary>
        /// The receiver passed here is the one the action factory starts with, and it can later be
        /// replaced through that factory's Set.
        /// </summary>
        private ITutorialActionFactory CreateTutorialActionFactory(IMissionTutorialActionReceiver missionTutorialActionReceiver)
        {
            return new TutorialActionFactory(
                mWindowController,
                mScriptedMissionController,
                mUiController,
                missionTutorialActionReceiver,
                mConfiguration);
        }
    }
}
