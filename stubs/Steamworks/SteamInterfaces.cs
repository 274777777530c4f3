// Stand-in for the Steamworks.NET interfaces the parts call (SteamUser, SteamFriends, SteamApps,
// SteamUtils, SteamUserStats, SteamMatchmaking, SteamNetworking), answering as a Steam client
// with one signed-in user, no friends, no other players and no overlay would. Calls that Steam
// answers by callback queue it; SteamAPI.RunCallbacks() delivers it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            lock (SteamClientState.Lock) return SteamClientState.Initialized ? SteamClientState.User : CSteamID.Nil;
        }

        /// <summary>
        /// Writes a new ticket for the signed-in user into pTicket: the user's id (8 bytes), the
        /// app id (4) and the ticket's number (4), little-endian. GetAuthSessionTicketResponse_t
        /// follows. Without a signed-in user, or with a buffer too small, no ticket is made.
        /// </summary>
        public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            pcbTicket = 0;
            lock (SteamClientState.Lock)
            {
                // Steam's tickets are opaque, vary in length and are checked through
                // BeginAuthSession or the Web API; this stub's ticket is always 16 bytes, and a
                // buffer smaller than that gives HAuthTicket.Invalid.
                if (!SteamClientState.Initialized || pTicket == null || cbMaxTicket < 16 || pTicket.Length < 16) return HAuthTicket.Invalid;
                var ticket = new HAuthTicket((uint)SteamClientState.NextCall++);
                BitConverter.GetBytes(SteamClientState.User.m_SteamID).CopyTo(pTicket, 0);
                BitConverter.GetBytes(SteamClientState.AppId).CopyTo(pTicket, 8);
                BitConverter.GetBytes(ticket.m_HAuthTicket).CopyTo(pTicket, 12);
                pcbTicket = 16;
                SteamCallbacks.Post(new GetAuthSessionTicketResponse_t { m_hAuthTicket = ticket, m_eResult = EResult.k_EResultOK });
                return ticket;
            }
        }
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage()
        {
            lock (SteamClientState.Lock) return SteamClientState.Language ?? "english";
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            lock (SteamClientState.Lock) return new AppId_t(SteamClientState.AppId);
        }

        public static bool IsOverlayEnabled()
        {
            // Fixed false in this stub; Steam returns true when the overlay is enabled and running
            // for the game.
            return false;
        }
    }

    public static class SteamFriends
    {
        internal static CSteamID LastOverlayTarget;

        public static string GetPersonaName()
        {
            lock (SteamClientState.Lock) return SteamClientState.Initialized ? SteamClientState.UserName : string.Empty;
        }

        /// <summary>
        /// Only the local user is known; any other id has no name.
        /// </summary>
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            lock (SteamClientState.Lock)
                return SteamClientState.Initialized && steamIDFriend == SteamClientState.User ? SteamClientState.UserName : string.Empty;
        }

        public static int GetFriendCount(EFriendFlags iFriendFlags)
        {
            return 0;
        }

        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags)
        {
            // The friend list is empty, so every index is out of range.
            return CSteamID.Nil;
        }

        public static bool HasFriend(CSteamID steamIDFriend, EFriendFlags iFriendFlags)
        {
            return false;
        }

        public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend)
        {
            lock (SteamClientState.Lock)
                return SteamClientState.Initialized && steamIDFriend == SteamClientState.User ? EPersonaState.k_EPersonaStateOnline : EPersonaState.k_EPersonaStateOffline;
        }

        /// <summary>
        /// There is no overlay to show; the request is only remembered.
        /// </summary>
        public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby)
        {
            LastOverlayTarget = steamIDLobby;
        }

        public static void ActivateGameOverlayToUser(string pchDialog, CSteamID steamID)
        {
            // pchDialog is ignored in this stub; Steam opens that dialog for the user in the
            // overlay.
            LastOverlayTarget = steamID;
        }
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats()
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.Initialized) return false;
                // Stats count as received at once, so GetStat and SetStat already succeed before
                // UserStatsReceived_t is delivered; in Steam they fail until the stats have
                // arrived.
                SteamClientState.StatsReceived = true;
                SteamCallbacks.Post(new UserStatsReceived_t { m_nGameID = SteamClientState.GameId, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamClientState.User });
                return true;
            }
        }

        /// <summary>
        /// The API name of the achievement at this index, or an empty string past the list.
        /// </summary>
        public static string GetAchievementName(uint iAchievement)
        {
            lock (SteamClientState.Lock)
                return iAchievement < SteamClientState.AchievementNames.Length ? SteamClientState.AchievementNames[iAchievement] : string.Empty;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            lock (SteamClientState.Lock)
            {
                pData = 0;
                if (!SteamClientState.StatsReceived || string.IsNullOrEmpty(pchName)) return false;
                // Any non-empty name succeeds here, and a name never set reads 0; Steam returns
                // false for a stat that is not defined for the app.
                SteamClientState.Stats.TryGetValue(pchName, out pData);
                return true;
            }
        }

        public static bool SetStat(string pchName, int nData)
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.StatsReceived || string.IsNullOrEmpty(pchName)) return false;
                // An unknown name creates a new stat in this stub; Steam rejects a stat that is
                // not defined for the app.
                SteamClientState.Stats[pchName] = nData;
                return true;
            }
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            lock (SteamClientState.Lock)
            {
                pbAchieved = false;
                if (!SteamClientState.StatsReceived || !SteamClientState.AchievementNames.Contains(pchName)) return false;
                pbAchieved = SteamClientState.Achieved.Contains(pchName);
                return true;
            }
        }

        public static bool SetAchievement(string pchName)
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.StatsReceived || !SteamClientState.AchievementNames.Contains(pchName)) return false;
                if (SteamClientState.Achieved.Add(pchName)) SteamClientState.AchievedSinceStore.Add(pchName);
                return true;
            }
        }

        public static bool StoreStats()
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.StatsReceived) return false;
                ulong gameId = SteamClientState.GameId;
                SteamCallbacks.Post(new UserStatsStored_t { m_nGameID = gameId, m_eResult = EResult.k_EResultOK });
                foreach (string name in SteamClientState.AchievedSinceStore)
                    SteamCallbacks.Post(new UserAchievementStored_t { m_nGameID = gameId, m_rgchAchievementName = name });
                SteamClientState.AchievedSinceStore.Clear();
                return true;
            }
        }
    }

    public static class SteamMatchmaking
    {
        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.Initialized) return SteamAPICall_t.Invalid;
                // Only a maximum below 1 fails here; Steam also rejects a maximum above 250
                // members.
                if (cMaxMembers < 1)
                {
                    SteamCallbacks.Post(new LobbyCreated_t { m_eResult = EResult.k_EResultInvalidParam });
                    return SteamClientState.NewCall();
                }
                var lobby = new SteamLobbyState { Id = new CSteamID(SteamClientState.NextLobbyId++), Owner = SteamClientState.User, Type = eLobbyType, MaxMembers = cMaxMembers };
                lobby.Members.Add(SteamClientState.User);
                SteamClientState.Lobbies.Add(lobby.Id.m_SteamID, lobby);
                SteamCallbacks.Post(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = lobby.Id.m_SteamID });
                SteamCallbacks.Post(new LobbyEnter_t { m_ulSteamIDLobby = lobby.Id.m_SteamID, m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess });
                return SteamClientState.NewCall();
            }
        }

        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.Initialized) return SteamAPICall_t.Invalid;
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                // Only existence, joinability and room are checked; the lobby type is not, while
                // in Steam a private lobby can be joined only by invitation.
                EChatRoomEnterResponse response;
                if (lobby == null) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
                else if (lobby.Members.Contains(SteamClientState.User)) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
                else if (!lobby.Joinable) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseNotAllowed;
                else if (lobby.Members.Count >= lobby.MaxMembers) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
                else
                {
                    lobby.Members.Add(SteamClientState.User);
                    response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
                }
                SteamCallbacks.Post(new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_EChatRoomEnterResponse = (uint)response });
                return SteamClientState.NewCall();
            }
        }

        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null) return;
                lobby.Members.Remove(SteamClientState.User);
                lobby.MemberData.Remove(SteamClientState.User.m_SteamID);
                if (lobby.Members.Count == 0) SteamClientState.Lobbies.Remove(steamIDLobby.m_SteamID);
                else if (lobby.Owner == SteamClientState.User) lobby.Owner = lobby.Members[0];
            }
        }

        /// <summary>
        /// Finds the public, joinable lobbies; with no other players only this client's own can be
        /// among them.
        /// </summary>
        public static SteamAPICall_t RequestLobbyList()
        {
            lock (SteamClientState.Lock)
            {
                if (!SteamClientState.Initialized) return SteamAPICall_t.Invalid;
                SteamClientState.LastLobbyList.Clear();
                SteamClientState.LastLobbyList.AddRange(SteamClientState.Lobbies.Values
                    .Where(l => l.Type == ELobbyType.k_ELobbyTypePublic && l.Joinable && l.Members.Count < l.MaxMembers)
                    .Select(l => l.Id));
                SteamCallbacks.Post(new LobbyMatchList_t { m_nLobbiesMatching = (uint)SteamClientState.LastLobbyList.Count });
                return SteamClientState.NewCall();
            }
        }

        public static CSteamID GetLobbyByIndex(int iLobby)
        {
            lock (SteamClientState.Lock)
                return iLobby >= 0 && iLobby < SteamClientState.LastLobbyList.Count ? SteamClientState.LastLobbyList[iLobby] : CSteamID.Nil;
        }

        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null) return string.Empty;
                foreach (KeyValuePair<string, string> entry in lobby.Data)
                    if (entry.Key == pchKey) return entry.Value;
                return string.Empty;
            }
        }

        /// <summary>
        /// Only the owner may set lobby data.
        /// </summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || lobby.Owner != SteamClientState.User || string.IsNullOrEmpty(pchKey)) return false;
                int index = lobby.Data.FindIndex(e => e.Key == pchKey);
                var entry = new KeyValuePair<string, string>(pchKey, pchValue ?? string.Empty);
                if (index >= 0) lobby.Data[index] = entry;
                else lobby.Data.Add(entry);
                SteamCallbacks.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = steamIDLobby.m_SteamID, m_bSuccess = 1 });
                return true;
            }
        }

        public static int GetLobbyDataCount(CSteamID steamIDLobby)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                return lobby == null ? 0 : lobby.Data.Count;
            }
        }

        public static bool GetLobbyDataByIndex(CSteamID steamIDLobby, int iLobbyData, out string pchKey, int cchKeyBufferSize, out string pchValue, int cchValueBufferSize)
        {
            lock (SteamClientState.Lock)
            {
                pchKey = string.Empty;
                pchValue = string.Empty;
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || iLobbyData < 0 || iLobbyData >= lobby.Data.Count) return false;
                pchKey = Truncate(lobby.Data[iLobbyData].Key, cchKeyBufferSize);
                pchValue = Truncate(lobby.Data[iLobbyData].Value, cchValueBufferSize);
                return true;
            }
        }

        private static string Truncate(string text, int bufferSize)
        {
            // The buffer holds the terminating zero as well.
            return bufferSize <= 0 ? string.Empty : text.Length < bufferSize ? text : text.Substring(0, bufferSize - 1);
        }

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                return lobby == null ? CSteamID.Nil : lobby.Owner;
            }
        }

        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                return lobby == null || !lobby.Members.Contains(SteamClientState.User) ? 0 : lobby.Members.Count;
            }
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                return lobby == null || iMember < 0 || iMember >= lobby.Members.Count ? CSteamID.Nil : lobby.Members[iMember];
            }
        }

        public static string GetLobbyMemberData(CSteamID steamIDLobby, CSteamID steamIDUser, string pchKey)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                Dictionary<string, string> data;
                string value;
                if (lobby == null || !lobby.MemberData.TryGetValue(steamIDUser.m_SteamID, out data) || !data.TryGetValue(pchKey, out value)) return string.Empty;
                return value;
            }
        }

        /// <summary>
        /// Sets a value of the local user in a lobby it is in.
        /// </summary>
        public static void SetLobbyMemberData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || !lobby.Members.Contains(SteamClientState.User) || string.IsNullOrEmpty(pchKey)) return;
                Dictionary<string, string> data;
                if (!lobby.MemberData.TryGetValue(SteamClientState.User.m_SteamID, out data))
                {
                    data = new Dictionary<string, string>(StringComparer.Ordinal);
                    lobby.MemberData.Add(SteamClientState.User.m_SteamID, data);
                }
                data[pchKey] = pchValue ?? string.Empty;
                SteamCallbacks.Post(new LobbyDataUpdate_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_ulSteamIDMember = SteamClientState.User.m_SteamID, m_bSuccess = 1 });
            }
        }

        public static bool SetLobbyType(CSteamID steamIDLobby, ELobbyType eLobbyType)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || lobby.Owner != SteamClientState.User) return false;
                lobby.Type = eLobbyType;
                return true;
            }
        }

        public static bool SetLobbyJoinable(CSteamID steamIDLobby, bool bLobbyJoinable)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || lobby.Owner != SteamClientState.User) return false;
                lobby.Joinable = bLobbyJoinable;
                return true;
            }
        }

        /// <summary>
        /// Invitations go to friends; there are none, so none is sent.
        /// </summary>
        public static bool InviteUserToLobby(CSteamID steamIDLobby, CSteamID steamIDInvitee)
        {
            return false;
        }

        public static bool SendLobbyChatMsg(CSteamID steamIDLobby, byte[] pvMsgBody, int cubMsgBody)
        {
            lock (SteamClientState.Lock)
            {
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                // Any length up to the buffer is taken here; Steam requires a chat message to be
                // shorter than 4 KB.
                if (lobby == null || !lobby.Members.Contains(SteamClientState.User) || pvMsgBody == null || cubMsgBody < 0 || cubMsgBody > pvMsgBody.Length) return false;
                var body = new byte[cubMsgBody];
                Buffer.BlockCopy(pvMsgBody, 0, body, 0, cubMsgBody);
                lobby.Chat.Add(new KeyValuePair<CSteamID, byte[]>(SteamClientState.User, body));
                SteamCallbacks.Post(new LobbyChatMsg_t
                {
                    m_ulSteamIDLobby = steamIDLobby.m_SteamID,
                    m_ulSteamIDUser = SteamClientState.User.m_SteamID,
                    m_eChatEntryType = (byte)EChatEntryType.k_EChatEntryTypeChatMsg,
                    m_iChatID = (uint)(lobby.Chat.Count - 1)
                });
                return true;
            }
        }

        /// <summary>
        /// Copies a chat entry into pvData; returns the number of bytes copied (0 when there is no
        /// such entry).
        /// </summary>
        public static int GetLobbyChatEntry(CSteamID steamIDLobby, int iChatID, out CSteamID pSteamIDUser, byte[] pvData, int cubData, out EChatEntryType peChatEntryType)
        {
            lock (SteamClientState.Lock)
            {
                pSteamIDUser = CSteamID.Nil;
                peChatEntryType = EChatEntryType.k_EChatEntryTypeInvalid;
                SteamLobbyState lobby = SteamClientState.Lobby(steamIDLobby);
                if (lobby == null || iChatID < 0 || iChatID >= lobby.Chat.Count || pvData == null) return 0;
                KeyValuePair<CSteamID, byte[]> entry = lobby.Chat[iChatID];
                int count = Math.Min(entry.Value.Length, Math.Min(cubData, pvData.Length));
                Buffer.BlockCopy(entry.Value, 0, pvData, 0, count);
                pSteamIDUser = entry.Key;
                peChatEntryType = EChatEntryType.k_EChatEntryTypeChatMsg;
                return count;
            }
        }
    }

    public static class SteamNetworking
    {
        /// <summary>
        /// Only the local user is reachable (packets to it loop back); a send to anyone else fails
        /// and reports the failed session.
        /// </summary>
        public static bool SendP2PPacket(CSteamID steamIDRemote, byte[] pubData, uint cubData, EP2PSend eP2PSendType, int nChannel = 0)
        {
            lock (SteamClientState.Lock)
            {
                // eP2PSendType and nChannel are ignored and there is no size limit; Steam caps
                // unreliable packets at 1200 bytes and reliable ones at 1 MB, and keeps each
                // channel's packets apart.
                if (!SteamClientState.Initialized || pubData == null || cubData > pubData.Length) return false;
                if (steamIDRemote != SteamClientState.User)
                {
                    SteamCallbacks.Post(new P2PSessionConnectFail_t { m_steamIDRemote = steamIDRemote, m_eP2PSessionError = (byte)EP2PSessionError.k_EP2PSessionErrorDestinationNotLoggedIn });
                    return false;
                }
                var packet = new byte[cubData];
                Buffer.BlockCopy(pubData, 0, packet, 0, (int)cubData);
                SteamClientState.Packets.Enqueue(new KeyValuePair<CSteamID, byte[]>(SteamClientState.User, packet));
                SteamClientState.Sessions.Add(steamIDRemote.m_SteamID);
                return true;
            }
        }

        public static bool IsP2PPacketAvailable(out uint pcubMsgSize, int nChannel = 0)
        {
            lock (SteamClientState.Lock)
            {
                // All packets share one queue whatever nChannel is; Steam reports only packets
                // waiting on the given channel.
                pcubMsgSize = SteamClientState.Packets.Count > 0 ? (uint)SteamClientState.Packets.Peek().Value.Length : 0;
                return SteamClientState.Packets.Count > 0;
            }
        }

        public static bool ReadP2PPacket(byte[] pubDest, uint cubDest, out uint pcubMsgSize, out CSteamID psteamIDRemote, int nChannel = 0)
        {
            lock (SteamClientState.Lock)
            {
                pcubMsgSize = 0;
                psteamIDRemote = CSteamID.Nil;
                if (SteamClientState.Packets.Count == 0 || pubDest == null) return false;
                KeyValuePair<CSteamID, byte[]> packet = SteamClientState.Packets.Dequeue();
                uint count = Math.Min((uint)packet.Value.Length, Math.Min(cubDest, (uint)pubDest.Length));
                Buffer.BlockCopy(packet.Value, 0, pubDest, 0, (int)count);
                pcubMsgSize = count;
                psteamIDRemote = packet.Key;
                return true;
            }
        }

        public static bool AcceptP2PSessionWithUser(CSteamID steamIDRemote)
        {
            lock (SteamClientState.Lock)
            {
                // Only a session with the local user can be accepted here; Steam accepts a session
                // from any user who has sent packets.
                if (!SteamClientState.Initialized || steamIDRemote != SteamClientState.User) return false;
                SteamClientState.Sessions.Add(steamIDRemote.m_SteamID);
                return true;
            }
        }

        public static bool CloseP2PSessionWithUser(CSteamID steamIDRemote)
        {
            lock (SteamClientState.Lock) return SteamClientState.Sessions.Remove(steamIDRemote.m_SteamID);
        }

        public static bool GetP2PSessionState(CSteamID steamIDRemote, out P2PSessionState_t pConnectionState)
        {
            lock (SteamClientState.Lock)
            {
                pConnectionState = new P2PSessionState_t();
                if (!SteamClientState.Sessions.Contains(steamIDRemote.m_SteamID)) return false;
                pConnectionState.m_bConnectionActive = 1;
                return true;
            }
        }
    }
}
