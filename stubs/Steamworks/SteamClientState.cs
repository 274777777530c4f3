// Part of the Steamworks stand-in: the state of the one local Steam client. The signed-in user
// comes from the environment: STEAMWORKS_STUB_USER_ID (a 64-bit Steam id; without it Steam counts
// as not running and SteamAPI.Init fails), STEAMWORKS_STUB_USER_NAME, STEAMWORKS_STUB_APP_ID,
// STEAMWORKS_STUB_LANGUAGE and STEAMWORKS_STUB_ACHIEVEMENTS (the achievements' API names, comma
// separated, in index order). Stats and achievements live in memory; there are no friends and no
// other players, so lobbies hold only this user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Steamworks
{
    internal sealed class SteamLobbyState
    {
        public CSteamID Id;
        public CSteamID Owner;
        public ELobbyType Type;
        public int MaxMembers;
        public bool Joinable = true;
        public readonly List<CSteamID> Members = new List<CSteamID>();
        public readonly List<KeyValuePair<string, string>> Data = new List<KeyValuePair<string, string>>();
        public readonly Dictionary<ulong, Dictionary<string, string>> MemberData = new Dictionary<ulong, Dictionary<string, string>>();
        public readonly List<KeyValuePair<CSteamID, byte[]>> Chat = new List<KeyValuePair<CSteamID, byte[]>>();
    }

    internal static class SteamClientState
    {
        public static readonly object Lock = new object();

        public static bool Initialized;
        public static CSteamID User;
        public static string UserName;
        public static uint AppId;
        public static string Language;
        public static string[] AchievementNames = new string[0];

        public static bool StatsReceived;
        public static readonly Dictionary<string, int> Stats = new Dictionary<string, int>(StringComparer.Ordinal);
        public static readonly HashSet<string> Achieved = new HashSet<string>(StringComparer.Ordinal);
        public static readonly HashSet<string> AchievedSinceStore = new HashSet<string>(StringComparer.Ordinal);

        public static readonly Dictionary<ulong, SteamLobbyState> Lobbies = new Dictionary<ulong, SteamLobbyState>();
        public static readonly List<CSteamID> LastLobbyList = new List<CSteamID>();
        public static ulong NextLobbyId = 109775240000000001UL;
        public static ulong NextCall = 1;

        public static readonly Queue<KeyValuePair<CSteamID, byte[]>> Packets = new Queue<KeyValuePair<CSteamID, byte[]>>();
        public static readonly HashSet<ulong> Sessions = new HashSet<ulong>();

        public static bool Start()
        {
            lock (Lock)
            {
                ulong id;
                string idText = Environment.GetEnvironmentVariable("STEAMWORKS_STUB_USER_ID");
                // Unlike SteamAPI.Init, which asks the running Steam client, the user comes only
                // from STEAMWORKS_STUB_USER_ID; an unset, unparsable or zero id fails and keeps
                // the earlier state.
                if (string.IsNullOrEmpty(idText) || !ulong.TryParse(idText, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) || id == 0)
                {
                    return false;
                }
                User = new CSteamID(id);
                UserName = Environment.GetEnvironmentVariable("STEAMWORKS_STUB_USER_NAME");
                if (string.IsNullOrEmpty(UserName)) UserName = idText;
                uint appId;
                AppId = uint.TryParse(Environment.GetEnvironmentVariable("STEAMWORKS_STUB_APP_ID"), NumberStyles.Integer, CultureInfo.InvariantCulture, out appId) ? appId : 0;
                Language = Environment.GetEnvironmentVariable("STEAMWORKS_STUB_LANGUAGE");
                if (string.IsNullOrEmpty(Language)) Language = "english";
                string achievements = Environment.GetEnvironmentVariable("STEAMWORKS_STUB_ACHIEVEMENTS") ?? string.Empty;
                AchievementNames = achievements.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToArray();
                Initialized = true;
                return true;
            }
        }

        public static void Stop()
        {
            lock (Lock)
            {
                // Shutdown here also forgets every stat and achievement, so after a new Init they
                // start empty, whereas the real client gets stored stats back from Steam.
                Initialized = false;
                StatsReceived = false;
                Stats.Clear();
                Achieved.Clear();
                AchievedSinceStore.Clear();
                Lobbies.Clear();
                LastLobbyList.Clear();
                Packets.Clear();
                Sessions.Clear();
            }
            SteamCallbacks.Clear();
        }

        public static SteamAPICall_t NewCall()
        {
            return new SteamAPICall_t(NextCall++);
        }

        public static SteamLobbyState Lobby(CSteamID id)
        {
            SteamLobbyState lobby;
            return Lobbies.TryGetValue(id.m_SteamID, out lobby) ? lobby : null;
        }

        public static ulong GameId
        {
            get { return AppId; }
        }
    }
}
