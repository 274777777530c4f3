using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Commands;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// The context the client's console commands run in: besides output, processor and command
    /// lookup it reaches the current mission, the APlay containment and the scripted mission
    /// controller.
    /// </summary>
    public class UnityClientCommandContext : CommandContext, IClientCommandContext, IUnityClientCommandContext
    {
        private readonly IMissionHost mMissionHost;
        private readonly IAPlayContainment mAPlayContainment;
        private readonly ScriptedMissionController mChallengeController;

        public UnityClientCommandContext(IMissionHost missionHost, IPresentationLayer presentationLayer, ICommandProcessor commandProcessor,
            ICommandFinder commandFinder, IAPlayContainment aPlayContainment, ScriptedMissionController challengeController)
            : base(presentationLayer, commandProcessor, commandFinder)
        {
            mMissionHost = missionHost;
            mAPlayContainment = aPlayContainment;
            mChallengeController = challengeController;
        }

        /// <summary>
        /// Asked of the mission host on every read, so a command gets the mission that runs when it
        /// executes, or null between missions.
        /// </summary>
        public IMissionInstance Mission
        {
            get { return mMissionHost.Mission; }
        }

        public IAPlayContainment APlayContainment
        {
            get { return mAPlayContainment; }
        }

        /// <summary>
        /// May be null: the factory passes on whatever was assigned to it.
        /// </summary>
        public ScriptedMissionController ChallengeController
        {
            get { return mChallengeController; }
        }
    }
}
