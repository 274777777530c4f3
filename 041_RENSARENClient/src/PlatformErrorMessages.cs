using System.Collections.Generic;
using Dalvevio.Platform;

namespace RENSAREN.Client
{
    public class PlatformErrorMessages
    {
        /// <summary>
        /// Shared by every caller and filled only by Init; lookups before Init find nothing and
        /// return an empty id.
        /// </summary>
        private static readonly Dictionary<PlatformError, string> Ids = new Dictionary<PlatformError, string>();

        /// <summary>
        /// Call once per process. Dictionary.Add throws on a duplicate key, so a second call throws
        /// ArgumentException on the first entry.
        /// </summary>
        public static void Init(string platform)
        {
            Ids.Add(PlatformError.CannotGetUserProfile, "Profile.NoUser");
            Ids.Add(PlatformError.CannotStartCloudStorage, "Storage.StorageCreationError");
            Ids.Add(PlatformError.CannotWriteSavegame, "Storage.SavegameError");
            Ids.Add(PlatformError.CannotCreateLobby, "Multiplayer.UnableToCreateLobby");
            Ids.Add(PlatformError.CannotJoinLobby, "Multiplayer.UnableToJoinLobby");
            Ids.Add(PlatformError.CannotJoinLobbyCurrentUser, "Multiplayer.UnableToJoinLobbyWithCurrentUser");
            Ids.Add(PlatformError.ClientDisconnectedFromLobby, "Multiplayer.ClientDisconnected");
            Ids.Add(PlatformError.ConnectionError, "Multiplayer.ConnectionError");
            Ids.Add(PlatformError.HostDisconnectedFromLobby, "Multiplayer.HostDisconnected");
            Ids.Add(PlatformError.NetworkDisconnected, "Multiplayer.NetworkDisconnected");
            Ids.Add(PlatformError.ServiceDisconnected, "Multiplayer.ServiceDisconnected");
            Ids.Add(PlatformError.KickedOut, "Multiplayer.KickedOut");
            Ids.Add(PlatformError.GameCouldNotBeLoaded, "Misc.GameCouldNotBeLoaded");
            Ids.Add(PlatformError.PlayerUnresponsive, "Multiplayer.PlayerUnresponsive");
            Ids.Add(PlatformError.LevelNotFound, "System.LevelNotFound");
            Ids.Add(PlatformError.CampaignDataCorrupted, "PlatformMessage.CampaignDataCorrupted");
            Ids.Add(PlatformError.UserDataCorrupted, "PlatformMessage.UserDataCorrupted");
            Ids.Add(PlatformError.SettingsCorrupted, "PlatformMessage.SettingsCorrupted");

            // Only the three keys below differ by platform. Any platform string other than
            // "XboxOne" or "PS4" gets the "Steam." ids, including null or an empty string.
            if (platform == "XboxOne")
            {
                Ids.Add(PlatformError.CloudUserSignedOut, "XboxOne.Profile.SignOut");
                Ids.Add(PlatformError.NotCapableOfMultiplayer, "XboxOne.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "XboxOne.Multiplayer.NoOnlineUser");
            }
            else if (platform == "PS4")
            {
                Ids.Add(PlatformError.CloudUserSignedOut, "PS4.Profile.SignOut");
                Ids.Add(PlatformError.NotCapableOfMultiplayer, "PS4.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "PS4.Multiplayer.NoOnlineUser");
            }
            else
            {
                Ids.Add(PlatformError.CloudUserSignedOut, "Steam.Profile.SignOut");
                Ids.Add(PlatformError.NotCapableOfMultiplayer, "Steam.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "Steam.Multiplayer.NoOnlineUser");
            }
        }

        /// <summary>
        /// Errors with no entry return an empty string instead of throwing, so callers must handle
        /// an empty id.
        /// </summary>
        public static string GetLocalizationId(PlatformError error)
        {
            string value;
            if (Ids.TryGetValue(error, out value))
            {
                return value;
            }

            return "";
        }
    }
}
