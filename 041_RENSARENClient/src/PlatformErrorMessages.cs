/*
 * Maps each PlatformError to a localization key string; Init fills the table once and
 * GetLocalizationId reads it. Most keys are the same on every platform. The sign-out,
 * multiplayer-privilege and online-user keys get a prefix chosen from the platform name passed to
 * Init, so Init must run before any lookup returns a key.
 */
using System.Collections.Generic;
using Dalvevio.Platform;

namespace RENSAREN.Client
{
    public class PlatformErrorMessages
    {
        /// <summary>
        /// Static, so one table is shared by every caller for the life of the process, and it stays
        /// empty until Init fills it.
        /// </summary>
        private static readonly Dictionary<PlatformError, string> Ids = new Dictionary<PlatformError, string>();

        /// <summary>
        /// Dictionary.Add throws on a key that is already present, so a second call to Init throws
        /// at the first entry instead of refreshing the table.
        /// </summary>
        public static void Init(string platform)
        {
            Ids.Add(PlatformError.NoUser, "Profile.NoUser");
            Ids.Add(PlatformError.StorageCreationError, "Storage.StorageCreationError");
            Ids.Add(PlatformError.SavegameError, "Storage.SavegameError");
            Ids.Add(PlatformError.UnableToCreateLobby, "Multiplayer.UnableToCreateLobby");
            Ids.Add(PlatformError.UnableToJoinLobby, "Multiplayer.UnableToJoinLobby");
            Ids.Add(PlatformError.UnableToJoinLobbyWithCurrentUser, "Multiplayer.UnableToJoinLobbyWithCurrentUser");
            Ids.Add(PlatformError.ClientDisconnected, "Multiplayer.ClientDisconnected");
            Ids.Add(PlatformError.ConnectionError, "Multiplayer.ConnectionError");
            Ids.Add(PlatformError.HostDisconnected, "Multiplayer.HostDisconnected");
            Ids.Add(PlatformError.NetworkDisconnected, "Multiplayer.NetworkDisconnected");
            Ids.Add(PlatformError.ServiceDisconnected, "Multiplayer.ServiceDisconnected");
            Ids.Add(PlatformError.KickedOut, "Multiplayer.KickedOut");
            Ids.Add(PlatformError.GameCouldNotBeLoaded, "Misc.GameCouldNotBeLoaded");
            Ids.Add(PlatformError.PlayerUnresponsive, "Multiplayer.PlayerUnresponsive");
            Ids.Add(PlatformError.LevelCouldNotBeloaded, "System.LevelNotFound");
            Ids.Add(PlatformError.CampaignDataCorrupted, "PlatformMessage.CampaignDataCorrupted");
            Ids.Add(PlatformError.UserDataCorrupted, "PlatformMessage.UserDataCorrupted");
            Ids.Add(PlatformError.SettingsCorrupted, "PlatformMessage.SettingsCorrupted");

            // The platform name is compared by exact, case-sensitive string equality against the
            // two console names.
            if (platform == "XboxOne")
            {
                Ids.Add(PlatformError.SignOut, "XboxOne.Profile.SignOut");
                Ids.Add(PlatformError.NoMultiplayerPriviledge, "XboxOne.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "XboxOne.Multiplayer.NoOnlineUser");
            }
            else if (platform == "PS4")
            {
                Ids.Add(PlatformError.SignOut, "PS4.Profile.SignOut");
                Ids.Add(PlatformError.NoMultiplayerPriviledge, "PS4.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "PS4.Multiplayer.NoOnlineUser");
            }
            else
            {
                // Any other value lands here and gets the Steam keys, including null, an empty
                // string or a differently cased name such as "ps4".
                Ids.Add(PlatformError.SignOut, "Steam.Profile.SignOut");
                Ids.Add(PlatformError.NoMultiplayerPriviledge, "Steam.Multiplayer.NoMultiplayerPriviledge");
                Ids.Add(PlatformError.NoOnlineUser, "Steam.Multiplayer.NoOnlineUser");
            }
        }

        /// <summary>
        /// Returns the mapped key, or an empty string for an error with no entry, which covers
        /// every error when Init has not run yet.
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
