/*
 * The failures the platform layer can report, from missing users and storage faults to lobby and
 * network loss; carried by PlatformException and by notifications.
 */
namespace Dalvevio.Platform
{
    public enum PlatformError
    {
        /// <summary>
        /// NoError comes first, so it has value 0, the default of an unset field. Members take
        /// implicit values in declaration order, so inserting one shifts the numbers of all later
        /// members.
        /// </summary>
        NoError,
        NoUser,
        SignOut,
        StorageCreationError,
        StorageOutOfStorage,
        StorageCorrupted,
        SavegameError,
        NoOnlineUser,
        NoMultiplayerPriviledge,
        UnableToCreateLobby,
        UnableToJoinLobby,
        UnableToJoinLobbyWithCurrentUser,
        HostDisconnected,
        ClientDisconnected,
        ServiceDisconnected,
        NetworkDisconnected,
        ConnectionError,
        KickedOut,
        GameCouldNotBeLoaded,
        PlayerUnresponsive,
        LevelCouldNotBeloaded,
        UserDataCorrupted,
        CampaignDataCorrupted,
        SettingsCorrupted,
        SavegamesCorrupted,
        SavegameDataCorrupted,
        AchievementsDataCorrupted,
        NetworkNotAvailable,
        MultiplayerConnectionLost,
        MultiplayerDisabled,
        MultiplayerNotAvailable,
        LobbyMemberDisconnected,
        LobbyClosed,
    }
}
