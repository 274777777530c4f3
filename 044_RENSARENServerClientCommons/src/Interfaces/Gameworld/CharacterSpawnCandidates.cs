/*
 * Holds one player's spawn candidates together with a player id and a core id. The constructor
 * copies the given sequence into a list once. Enumeration then replays that stored list, in input
 * order, as often as needed.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class CharacterSpawnCandidates : IEnumerable<CharacterSpawnCandidate>
    {
        private readonly ulong mPlayerId;
        private readonly IList<CharacterSpawnCandidate> mCharacterSpawnInfos;
        private readonly int mCoreId;

        public CharacterSpawnCandidates(ulong playerId, IEnumerable<CharacterSpawnCandidate> characterSpawnCandidates, int coreId)
        {
            this.mPlayerId = playerId;
            this.mCoreId = coreId;
            // ToList runs the incoming sequence once and keeps its own list, so later changes to
            // the source do not show here. A null sequence throws at this point.
            this.mCharacterSpawnInfos = characterSpawnCandidates.ToList();
        }

        public ulong PlayerId { get { return this.mPlayerId; } }

        public int CoreId { get { return this.mCoreId; } }

        public IEnumerator<CharacterSpawnCandidate> GetEnumerator()
        {
            return this.mCharacterSpawnInfos.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
