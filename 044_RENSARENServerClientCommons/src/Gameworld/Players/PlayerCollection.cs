/*
 * Holds a fixed snapshot of players for enumeration and lookup by ID. The first indexer call
 * builds an ID dictionary from the snapshot, and later lookups reuse it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;

namespace RENSAREN.ServerClientCommons.Gameworld.Players
{
    public class PlayerCollection : IPlayerCollection
    {
        private readonly IEnumerable<IPlayer> mPlayers;
        private IDictionary<ulong, IPlayer> mPlayerDictionary;

        public PlayerCollection(IEnumerable<IPlayer> players)
        {
            // Copying into a list means later enumerations do not re-run the source sequence, and
            // the lazily built dictionary matches what is enumerated.
            mPlayers = players.ToList();
        }

        public IEnumerator<IPlayer> GetEnumerator()
        {
            return mPlayers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IPlayer this[UInt64 playerId]
        {
            get
            {
                // Duplicate player IDs make ToDictionary throw here. An unknown ID throws
                // KeyNotFoundException on the next line.
                if (mPlayerDictionary == null)
                    mPlayerDictionary = mPlayers.ToDictionary(player => player.ID, new AotCompatibleComparer<ulong>());

                return mPlayerDictionary[playerId];
            }
        }
    }
}
