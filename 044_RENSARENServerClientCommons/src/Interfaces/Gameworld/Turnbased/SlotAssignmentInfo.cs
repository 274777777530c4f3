/*
 * Keeps a list of player ids, copied once from the input, and hands out a fresh array on each read
 * so callers cannot alter it.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public class SlotAssignmentInfo
    {
        private readonly IList<ulong> mPlayerIDs;

        public SlotAssignmentInfo(IEnumerable<ulong> playerIDs)
        {
            mPlayerIDs = playerIDs.ToList();
        }

        public IEnumerable<ulong> PlayerIDs
        {
            get { return mPlayerIDs.ToArray(); }
        }

        public int Count
        {
            get { return mPlayerIDs.Count; }
        }
    }
}
