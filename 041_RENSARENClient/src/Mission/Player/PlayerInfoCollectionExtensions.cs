namespace RENSAREN.Client.Mission.Player
{
    using System.Linq;

    using RENSAREN.Client.Interfaces.Mission.Player;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

    /// <summary>
    /// Extension methods for the IPlayerInfoCollection interface.
    /// </summary>
    public static class PlayerInfoCollectionExtensions
    {
        /// <summary>
        /// Convert the client specific info collection to gamelogic specific info collection.
        /// </summary>
        /// <param name="collection">
        /// The collection.
        /// </param>
        /// <returns>
        /// The RENSAREN.ServerClientCommons.Interfaces.Gameworld.IPlayerInfoCollection.
        /// </returns>
        public static IPlayerInfoCollection AsGamelogicCollection(this IClientPlayerInfoCollection collection)
        {
            // Copies each client entry field by field into a new gamelogic collection; the input
            // collection is not changed.
            var playerInfos = new PlayerInfos();
            // The foreach casts every element to ClientPlayerInfo, so any other implementation in
            // the collection throws InvalidCastException.
            foreach (ClientPlayerInfo clientPlayerInfo in collection)
            {
                playerInfos.Add(new PlayerInfo(clientPlayerInfo.ID, clientPlayerInfo.Name, clientPlayerInfo.TeamID, clientPlayerInfo.CoreSpawnInfo, clientPlayerInfo.CharacterTemplateIds, clientPlayerInfo.AetherShellIds, clientPlayerInfo.IsHumanPlayer, clientPlayerInfo.LeaguePoints, clientPlayerInfo.MatchType, clientPlayerInfo.AccountMetagameplayData));
            }

            return playerInfos;
        }

        /// <summary>
        /// Convert the client specific info collection to gamelogic specific info collection.
        /// </summary>
        /// <param name="collection">
        /// The collection.
        /// </param>
        /// <param name="metaGameplay">
        /// The meta gameplay.
        /// </param>
        /// <param name="ownPlayerId">
        /// The own player id.
        /// </param>
        /// <returns>
        /// The RENSAREN.ServerClientCommons.Interfaces.Gameworld.IPlayerInfoCollection.
        /// </returns>
        public static IPlayerInfoCollection AsGamelogicCollection(
            this IClientPlayerInfoCollection collection, IMetaMissionGameplayController metaGameplay, ulong ownPlayerId)
        {
            // MetaGameplay is attached only to the copy, leaving the client collection untouched.
            var gamePlayerInfoCollection = collection.AsGamelogicCollection();
            // Single throws if no player or more than one player matches ownPlayerId. The cast
            // assumes the collection holds PlayerInfo instances.
            var ownPlayerInfo = (PlayerInfo)gamePlayerInfoCollection.Single(c => c.ID == ownPlayerId);
            ownPlayerInfo.MetaGameplay = metaGameplay;

            return gamePlayerInfoCollection;
        }
    }
}
