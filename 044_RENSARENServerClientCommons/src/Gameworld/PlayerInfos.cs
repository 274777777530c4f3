/*
 * Stores player records in a dictionary keyed by each record's ID. It offers indexed lookup, a
 * count and enumeration over the records.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class PlayerInfos : IPlayerInfoCollection, IEnumerable<IPlayerInfo>
    {
        private readonly IDictionary<ulong, IPlayerInfo> mPlayers = new Dictionary<ulong, IPlayerInfo>(new AotCompatibleComparer<ulong>());

        public PlayerInfos()
        {
        }

        public PlayerInfos(IEnumerable<IPlayerInfo> players)
        {
            // Each player goes through Add, so a repeated ID throws partway through the loop.
            foreach (IPlayerInfo i in players)
                this.Add(i);
        }

        public void Add(IPlayerInfo playerInfo)
        {
            // Dictionary.Add throws ArgumentException on a duplicate ID instead of overwriting the
            // existing record.
            mPlayers.Add(playerInfo.ID, playerInfo);
        }

        public int Count()
        {
            return this.mPlayers.Count;
        }

        /// <summary>
        /// An unknown ID throws KeyNotFoundException rather than returning null.
        /// </summary>
        public IPlayerInfo this[ulong playerID] => this.mPlayers[playerID];

        public IEnumerator<IPlayerInfo> GetEnumerator()
        {
            // Records come back in dictionary order, which is not guaranteed to match the order
            // they were added.
            return this.mPlayers.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
