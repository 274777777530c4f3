/*
 * Gathers what a running mission needs on the client into one object: the level name, player
 * infos, the mission and metagameplay communication adapters, match data, and the client services
 * that handle metagameplay, connection state, tutorials and the mission end transition. The static
 * factory combines a MissionInstanceReceivedEventArgs with the services that event does not carry.
 * The constructor only assigns, and the local player's info is looked up on each read rather than
 * stored.
 */
using RENSAREN.Client.Interfaces.Events;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;

namespace RENSAREN.Client.Interfaces.Mission
{
    public class MissionInstanceData
    {
        #region Static Member

        /// <summary>
        /// MapName, PlayerInfos, MissionCommunicationAdapter and MatchSpecificData come from the
        /// event and the rest from the parameters; MapName becomes LevelName, and ScriptedMissionId
        /// is not passed on.
        /// </summary>
        public static MissionInstanceData CreateFromMissionInstanceReceivedEventArgs(MissionInstanceReceivedEventArgs eventArgs, IMetaGameplayCommunicationAdapter metaGameplayCommunication, IMetaGameplayInstance metaGameplayInstance, IClientConnectionStateDispatcher clientConnectionStateDispatcher, IReactiveTutorialSystem tutorialSystem, IMissionEndTransitionController missionEndTransitionController)
        {
            return new MissionInstanceData(eventArgs.MapName, eventArgs.PlayerInfos, eventArgs.MissionCommunicationAdapter, metaGameplayCommunication,eventArgs.MatchSpecificData, metaGameplayInstance, clientConnectionStateDispatcher, tutorialSystem, missionEndTransitionController);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// No argument is checked for null; each one is stored as given.
        /// </summary>
        public MissionInstanceData(string levelName, IClientPlayerInfoCollection playerInfos, IMissionCommunicationAdapter missionCommunicationAdapter, IMetaGameplayCommunicationAdapter metaGameplayCommunication, IMatchSpecificData matchSpecificData, IMetaGameplayInstance metaGameplayInstance, IClientConnectionStateDispatcher clientConnectionStateDispatcher, IReactiveTutorialSystem tutorialSystem, IMissionEndTransitionController missionEndTransitionController)
        {
            TutorialSystem = tutorialSystem;
            MissionEndTransitionController = missionEndTransitionController;
            ClientConnectionStateDispatcher = clientConnectionStateDispatcher;
            MatchSpecificData = matchSpecificData;
            MetaGameplayInstance = metaGameplayInstance;
            LevelName = levelName;
            PlayerInfos = playerInfos;
            MissionCommunicationAdapter = missionCommunicationAdapter;
            MetaGameplayCommunication = metaGameplayCommunication;
        }

        #endregion

        #region Member Variables

        #endregion

        #region Properties

        /// <summary>
        /// This property, ClientConnectionStateDispatcher and MissionEndTransitionController have
        /// public setters and can be swapped after construction; all other properties are fixed
        /// once built.
        /// </summary>
        public IMetaGameplayInstance MetaGameplayInstance { get; set; }

        public IClientConnectionStateDispatcher ClientConnectionStateDispatcher { get; set; }
        /// <summary>
        /// Name of the level
        /// </summary>
        public string LevelName { get; private set; }

        /// <summary>
        /// Information about all participating players
        /// </summary>
        public IClientPlayerInfoCollection PlayerInfos { get; private set; }

        /// <summary>
        /// Communication to mission server: communicate data needed to run mission at the server
        /// via un/registered methods
        /// </summary>
        public IMissionCommunicationAdapter MissionCommunicationAdapter { get; private set; }

        /// <summary>
        /// Communication to Metagameplay server: communicate metagameplay data via un/registered methods
        /// </summary>
        public IMetaGameplayCommunicationAdapter MetaGameplayCommunication { get; private set; }

        /// <summary>
        /// Info about local player
        /// </summary>
        public IClientPlayerInfo PlayerInfo
        {
            get
            {
                // Indexes PlayerInfos with the adapter's current PlayerID on every read; it throws
                // if PlayerInfos or MissionCommunicationAdapter is null.
                return PlayerInfos[MissionCommunicationAdapter.PlayerID];
            }
        }

        public IMatchSpecificData MatchSpecificData { get; private set; }

        public IReactiveTutorialSystem TutorialSystem { get; private set; }

        public IMissionEndTransitionController MissionEndTransitionController { get; set; }
        #endregion
    }
}
