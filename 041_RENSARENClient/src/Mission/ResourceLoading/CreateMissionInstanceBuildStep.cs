/*
 * Builds the running mission from the shared build context and stores what it creates back into
 * that context. It first initializes the gameworld bootstrapper, then builds the match statistics
 * and the UI manager, because the mission instance takes both. The mission instance then gets
 * linked to the adapter's communication and to the player-left event. Completion is signaled only
 * after everything is stored.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Statistics;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public class CreateMissionInstanceBuildStep : AMissionBuildStep
    {
        private readonly IUpdateDispatcher                       mChildDispatcher;
        private readonly ITutorialSystem                         mTutorialSystem;
        private readonly IPlayerInfoCollection                   mPlayerInfos;
        private readonly IAgentData                              mAgentData;


        public CreateMissionInstanceBuildStep(IMissionBuilderContext context, IUpdateDispatcher childDispatcher,
            ITutorialSystem tutorialSystem, IPlayerInfoCollection playerInfos, IAgentData agentData) : base(context)
        {
            mAgentData          = agentData;
            mChildDispatcher    = childDispatcher;
            mTutorialSystem     = tutorialSystem;
            mPlayerInfos        = playerInfos;
        }

        public override void Execute()
        {
            // Must run first: the EntitySystem, GameworldController and CommunicationTarget read
            // below all come from the initialized bootstrapper.
            Context.GameworldBootstrapper.Initialize(Context.TileEffects,
                                                     Context.Grid,
                                                     new SimulationLogContext());

            // Statistics lookup is limited to the IDs of the players in mPlayerInfos.
            MatchStatisticInformationLookup matchStatisticInformationLookup = new MatchStatisticInformationLookup(Context.GameworldBootstrapper.EntitySystem, mAgentData,
                                                                                                                  mPlayerInfos.Select(i => i.ID));
            MatchStatisticsManager matchStatisticsManager = new MatchStatisticsManager(
                matchStatisticInformationLookup, 
                mPlayerInfos.ToDictionary(p => p.ID, 
                                          p => p.Name,
                                          new AotCompatibleComparer<ulong>()),
                new EffectFeedbackParser(Context.GameworldBootstrapper.EntitySystem));
            // Published on the context so later build steps and consumers can read match
            // statistics.
            Context.MatchStatisticsProvider = matchStatisticsManager;
            MissionUserInterfaceManager uiManager = new MissionUserInterfaceManager(Context.UiFactory, Context.BaseConfiguration.UI, mTutorialSystem,
                Context.TutorialSystem, mChildDispatcher, Context.UserInterfaceContext);
            // True as soon as one participant is not human; e.g. one human against a computer
            // player enables the tutorial, while all-human matches disable it.
            bool playersDiffer = mPlayerInfos.Any(p => !p.IsHumanPlayer);
            mTutorialSystem.Enabled = playersDiffer;

            MissionInstance missionInstance = new MissionInstance(Context.Adapter, uiManager, Context.Level,
                                                                  mChildDispatcher,
                                                                  Context.GameworldBootstrapper.GameworldController, mTutorialSystem, matchStatisticsManager);
            
            // Ties Context.TutorialSystem to the mission instance's registered disposables.
            missionInstance.RegisterDisposable(Context.TutorialSystem);

            MissionInstanceCommunicationTarget communicationTarget = new MissionInstanceCommunicationTarget(missionInstance);
            // The adapter receives both targets, the gameworld's and the mission's, so incoming
            // communication can reach either.
            Context.Adapter.SetCommunicationTargets(Context.GameworldBootstrapper.CommunicationTarget, communicationTarget);
            Context.Result = missionInstance;
            Context.UiManager = uiManager;

            // The lambda captures missionInstance and forwards only the leaving player's ID.
            Context.GameworldBootstrapper.GameworldController.OnPlayerLeftMission += (s, a) =>
                                                        missionInstance.OnParticipantLeftMission(a.PlayerID);

            // Called after Context.Result and Context.UiManager are set, so whatever reacts to
            // completion finds them filled.
            OnFinishedCallback();

            Logger.Info("CreateMissionInstanceBuildStep.Execute(): CreateMission Build step finished.");
        }
    }
}
