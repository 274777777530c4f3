using System.Collections.Generic;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// What the battle state knows of one player: the health and aether of its core and champions,
    /// keyed by agent id, and how many of its actions were seen.
    /// </summary>
    public class PlayerTracker
    {
        public PlayerTracker(ulong id, bool isOwn)
        {
            ID = id;
            IsOwn = isOwn;
            Health = new Dictionary<int, int>();
            Aether = new Dictionary<int, int>();
        }

        public ulong ID { get; private set; }

        /// <summary>
        /// True for the player of this client.
        /// </summary>
        public bool IsOwn { get; private set; }

        /// <summary>
        /// Agent id of the core; null until the core has spawned.
        /// </summary>
        public int? CoreID { get; set; }

        public Dictionary<int, int> Health { get; private set; }
        public Dictionary<int, int> Aether { get; private set; }

        /// <summary>
        /// Spawns initiated on this player's turn that have not yet produced a champion.
        /// </summary>
        public int PendingSpawns { get; set; }

        public int ActivityCount { get; set; }
    }
}
