using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;

namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    /// <summary>
    /// Provides MatchSpecific data to match.
    /// </summary>
    public interface IMatchSpecificData
    {
        /// <summary>
        /// Gets the Turnslot collection.
        /// </summary>
        IEnumerable<IManagedTurnSlot> GetTurnSlots();
        
        /// <summary>
        /// Get the Turn time depended on different circumstances.
        /// </summary>
        float GetTurnTime(float turnTimeInSeconds, ulong playerId);

        /// <summary>
        /// Gets the initial triggers that should be added to the tree prior to the match startup.
        /// </summary>
        /// <returns>the initial triggers</returns>
        IEnumerable<ITrigger> GetInitialTriggers(ITriggerFactory factory);

        /// <summary>
        /// Gets the Core triggers that should be added to the tree prior to the match startup.
        /// </summary>
        /// <returns>the Core triggers</returns>
        IEnumerable<ITrigger> GetCoreTriggers(ITriggerFactory triggerFactory);

        /// <summary>
        /// Initializes data for metagameplay.
        /// </summary>
        void SetupMetaGameplay(Gameworld.IPlayerInfoCollection playerInfos);

        /// <summary>
        /// Gets the trigger that is responsible for initiating the debriefing
        /// </summary>
        /// <returns>the trigger id</returns>
        ulong? GetTriggerIdForDebriefing();
    }

    /// <summary>
    /// Represents a player in a match.
    /// </summary>
    public interface IPlayer
    {
        /// <summary>
        /// Gets the unique Identifier for the player.
        /// </summary>
        ulong ID { get; }

        /// <summary>
        /// The name of the player and his account.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The loadout he brings to this match.
        /// </summary>
        Metagameplay.Loadout MissionLoadout { get; }

        /// <summary>
        /// The loadout in relation to the CoreSpawnInfos required by the EntitySystem.
        /// </summary>
        Gameworld.CoreSpawnInfo CoreSpawnInfo { get; set; }

        /// <summary>
        /// The Metagameplay data for the account assoziated with this player.
        /// </summary>
        IAccountMetagameplayData AccountMetagameplayData { get; set; }

        /// <summary>
        /// The Avatar icons to be displayed in lobby, match
        /// </summary>
        string AvatarIcon { get; set; }

        /// <summary>
        /// Tells the match against which this player is playing.
        /// </summary>
        MatchType MatchType { get; set; }

        /// <summary>
        /// Marks a player to contain a client.
        /// </summary>
        void AddClient(IClientFactory clientFactory);

        /// <summary>
        /// Initializes the loadout for this player
        /// </summary>
        void InitLoadout(IPlayerInitializer playerInitializer, int teamID);
    }

    /// <summary>
    /// Initializes a player in regard to agents and orders.
    /// </summary>
    public interface IPlayerInitializer
    {
        /// <summary>
        /// Inits the agent and turnslot for an AIControlled player.
        /// </summary>
        /// <remarks>
        /// this can be used to create scripted events for the player.
        /// </remarks>
        void InitPlayer(AIControlledPlayer player);

        /// <summary>
        /// Inits the agent and turnslot for a human player.
        /// </summary>
        void InitPlayer(HumanPlayer player, int teamID);
    }
}
