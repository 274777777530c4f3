/*
 * Indexes player records by their ID for lookup, counting and enumeration; entries can only be
 * added, never removed.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Mission.Player;

namespace RENSAREN.Client.Mission.Player {
    public class ClientPlayerInfos : IClientPlayerInfoCollection, IEnumerable<IClientPlayerInfo>, System.Collections.IEnumerable
    {
        private readonly IDictionary<ulong, IClientPlayerInfo> mPlayers = new Dictionary<ulong, IClientPlayerInfo>(new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<ulong>());

        public ClientPlayerInfos() {
        }

        public ClientPlayerInfos(IEnumerable<IClientPlayerInfo> players) {
            foreach (var playerInfo in players) {
                // A repeated ID makes Dictionary.Add throw, leaving the players before it already
                // added.
                Add(playerInfo);
            }
        }

        public void Add(IClientPlayerInfo playerInfo) {
            mPlayers.Add(playerInfo.ID, playerInfo);
        }

        public int Count() {
            return mPlayers.Count;
        }

        public IClientPlayerInfo this[ulong playerID]
        {
            // An unknown ID throws KeyNotFoundException rather than returning null.
            get { return mPlayers[playerID]; }
        }

        public IEnumerator<IClientPlayerInfo> GetEnumerator() {
            // Yields the stored values; Dictionary gives no ordering guarantee, so do not rely on
            // insertion order.
            return mPlayers.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
