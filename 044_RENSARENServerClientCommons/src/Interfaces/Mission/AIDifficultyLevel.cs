/*
 * Describes one AI opponent setting: its turn time, AI level, loadout, and the highest AI rank it
 * applies to. The captain's name and avatar are looked up from static game data through the core
 * of the loadout.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Mission
{
    public class AIDifficultyLevel
    {
        /// <summary>
        /// A sentinel for maxAIRank that makes Matches accept every rank.
        /// </summary>
        private const int MATCHES_ALL_RANKS = -1;
        private readonly int mMaxAIRank;
        private readonly int mTurnTimeInSeconds;
        public int AILevel { get; private set; }

        public Loadout Loadout { get; private set; }

        /// <summary>
        /// Applies the setting to every rank by passing the sentinel.
        /// </summary>
        public AIDifficultyLevel(int turnTimeInSeconds, int level, Loadout loadout) : this(MATCHES_ALL_RANKS, turnTimeInSeconds, level, loadout)
        {
        }

        public AIDifficultyLevel(int maxAIRank, int turnTimeInSeconds, int level, Loadout loadout)
        {
            this.AILevel = level;
            mMaxAIRank = maxAIRank;
            mTurnTimeInSeconds = turnTimeInSeconds;
            this.Loadout = loadout;
        }

        public int TurnTimeInSeconds
        {
            get { return mTurnTimeInSeconds; }
        }

        /// <summary>
        /// Indexes Cores by the loadout core's template id, so Loadout and its Core must be set and
        /// that id must be present in Cores.
        /// </summary>
        public string GetAIName(IStaticGameData staticGameData)
        {
            return staticGameData.Cores[this.Loadout.Core.TemplateId].AICaptainName;
        }

        public string GetAIAvatar(IStaticGameData staticGameData)
        {
            return staticGameData.Cores[this.Loadout.Core.TemplateId].AICaptainAvatar;
        }

        public bool Matches(int aiRank)
        {
            // With mMaxAIRank 5, rank 3 matches and rank 7 does not; with -1, any rank matches.
            return aiRank <= mMaxAIRank || mMaxAIRank == MATCHES_ALL_RANKS;
        }
    }
}
