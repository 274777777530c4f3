/*
 * Represents a Steam lobby by its ID alone and reads everything else live from Steam matchmaking:
 * member count, members, ready flags, and lobby and member data all pass through SteamMatchmaking
 * calls keyed by LobbyId. Equality and hashing use only the 64-bit lobby ID, so instances built
 * from separate callbacks for the same lobby compare equal. Ready state is stored as member data
 * under READY_KEY as "True" or "False" text.
 */
using System;
using System.Collections.Generic;
using Steamworks;

namespace Dalvevio.Multiplayer.Steam
{
    class SteamLobby : Lobby
    { 
        public CSteamID LobbyId { get; }

        public override int MemberCount => SteamMatchmaking.GetNumLobbyMembers(LobbyId);

        private bool mOpen = false;

        public SteamLobby(string name, MultiplayerUserId owner, CSteamID lobbyId) : base(name, owner)
        {
            LobbyId = lobbyId;
        }

        /// <summary>
        /// Rebuilt from Steam on every read and skips nil member entries. An empty ready value
        /// counts as not ready; otherwise Convert.ToBoolean parses it, accepting "True" or "False"
        /// case-insensitively and throwing FormatException on other text.
        /// </summary>
        public override List<MultiplayerUser> Members
        {
            get
            {
                List<MultiplayerUser> members = new List<MultiplayerUser>();
                int count = SteamMatchmaking.GetNumLobbyMembers(LobbyId);
                for (int i = 0; i < count; ++i)
                {
                    CSteamID member = SteamMatchmaking.GetLobbyMemberByIndex(LobbyId, i);
                    if (member != CSteamID.Nil)
                    {
                        string readyKey = SteamMatchmaking.GetLobbyMemberData(LobbyId, member, READY_KEY);
                        bool isReady = readyKey.Length > 0 ? Convert.ToBoolean(readyKey) : false;
                        members.Add(SteamMultiplayerUser.CreateFromSteamId(member, isReady));
                    }
                }
                return members;
            }
        }
        
        /// <summary>
        /// Steam member data can be set only for the local user, so this marks the local player
        /// ready or not ready, written as "True" or "False".
        /// </summary>
        public void SetUserReady(bool value)
        {
            SteamMatchmaking.SetLobbyMemberData(LobbyId, READY_KEY, Convert.ToString(value));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            obj.GetType();
            // Requires the exact runtime type, and then compares only the lobby ID.
            if (GetType() != obj.GetType())
                return false;

            return Compare(this, (SteamLobby)obj);
        }

        private static bool Compare(SteamLobby left, SteamLobby right)
        {
            return left.LobbyId.m_SteamID == right.LobbyId.m_SteamID;
        }

        public override int GetHashCode()
        {
            var hashCode = LobbyId.m_SteamID.GetHashCode();
            return hashCode;
        }

        private const string READY_KEY = "ready";

        /// <summary>
        /// Steam accepts lobby data writes only from the lobby owner.
        /// </summary>
        protected override void WriteLobbyData(string key, string value)
        {
            SteamMatchmaking.SetLobbyData(LobbyId, key, value);
        }

        protected override string ReadLobbyData(string key)
        {
            return SteamMatchmaking.GetLobbyData(LobbyId, key);
        }

        protected override void WriteMemberData(string key, string value)
        {
            SteamMatchmaking.SetLobbyMemberData(LobbyId, key, value);
        }

        /// <summary>
        /// Uses as, so a member that is not a SteamMultiplayerUser causes a NullReferenceException.
        /// </summary>
        protected override string ReadMemberData(MultiplayerUser member, string key)
        {
            SteamMultiplayerUser steamUser = member as SteamMultiplayerUser;
            return SteamMatchmaking.GetLobbyMemberData(LobbyId, steamUser.SteamId, key);
        }
    }
}
