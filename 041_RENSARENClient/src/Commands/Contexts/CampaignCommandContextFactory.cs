/*
 * Builds one CampaignCommandContext for each command processor that asks for one. The constructor
 * captures the shared services once. Every Create call passes those same instances along with the
 * caller's processor, so the contexts differ only in which processor they hold.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands.Contexts
{
    public class CampaignCommandContextFactory : ICommandContextFactory
    {
        private readonly ICommandFinder mCommandFinder;
        private readonly IDebugMissionStarter mDebugMissionStarter;
        private readonly MetaSystemsContext mMetaSystemsContext;
        private readonly IMissionController mMissionController;
        private readonly IPresentationLayer mPresentationLayer;
        private readonly ISavegameManager mSavegameManager;
        private readonly ISystemLayer mSystemLayer;
        private readonly IProfileLayer mProfileLayer;
        private readonly IMultiplayerManager mMultiplayerManager;

        public CampaignCommandContextFactory(
            IPresentationLayer presentationLayer,
            ICommandFinder commandFinder,
            MetaSystemsContext metaSystemsContext,
            IMissionController missionController,
            IDebugMissionStarter debugMissionStarter,
            ISavegameManager savegameManager,
            ISystemLayer systemLayer,
            IProfileLayer profileLayer,
            IMultiplayerManager multiplayerManager
        )
        {
            mPresentationLayer = presentationLayer;
            mCommandFinder = commandFinder;
            mMetaSystemsContext = metaSystemsContext;
            mMissionController = missionController;
            mDebugMissionStarter = debugMissionStarter;
            mSavegameManager = savegameManager;
            mSystemLayer = systemLayer;
            mProfileLayer = profileLayer;
            mMultiplayerManager = multiplayerManager;
        }

        /// <summary>
        /// A new context is returned on every call and nothing is cached, so two processors never
        /// share a context object.
        /// </summary>
        public ICommandContext Create(ICommandProcessor commandProcessor)
        {
            // The stored services are passed in the context constructor's order, which puts the
            // mission controller first and the processor third.
            return new CampaignCommandContext(mMissionController, mPresentationLayer, commandProcessor, mCommandFinder,
                mDebugMissionStarter, mMetaSystemsContext, mSavegameManager, mSystemLayer, mProfileLayer, mMultiplayerManager);
        }
    }
}
