/*
 * Wraps one Steam peer as a Connection: packets go out as reliable Steam P2P sends, disposal
 * closes the P2P session, and equality and hashing use the 64-bit Steam ID, so two instances for
 * the same peer act as one key.
 */
using Steamworks;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Multiplayer.Steam
{
    class SteamConnection : Connection
    {
        public CSteamID SteamId { get; set; }

        public SteamConnection(CSteamID steamId)
        {
            SteamId = steamId;
            // The user id is derived from the Steam ID once, at construction.
            MultiplayerUserId = SteamMultiplayerUser.GetId(steamId);
        }

        public override bool SendPackage(byte[] data)
        {
            // Returns Steam's result, so a refused send is reported as false.
            return SteamNetworking.SendP2PPacket(SteamId, data, (uint) data.Length, EP2PSend.k_EP2PSendReliable);
        }

        public override void Dispose()
        {
            Logger.Default.Info ($"[{nameof(SteamConnection)}] disconnect {this}");
            // A failed close is only logged; Dispose does not throw.
            if(!SteamNetworking.CloseP2PSessionWithUser(SteamId))
            {
                Logger.Default.Error($"[{nameof(SteamConnection)}] Error closing connection {this}");
            }
        }

        public override string ToString()
        {
            return SteamId.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Requires the exact same runtime type, so a derived type never equals a base
            // instance.
            if (GetType() != obj.GetType())
                return false;

            return Compare(this, (SteamConnection)obj);
        }

        public override int GetHashCode()
        {
            return SteamId.GetHashCode();
        }

        private static bool Compare(SteamConnection left, SteamConnection right)
        {
            return left.SteamId.m_SteamID == right.SteamId.m_SteamID;
        }
    }
}
