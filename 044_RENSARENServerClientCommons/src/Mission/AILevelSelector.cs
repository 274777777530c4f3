using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Mission;

namespace RENSAREN.ServerClientCommons.Mission
{
    public class AILevelSelector : IAILevelSelector
    {
        /// <summary>
        /// Levels are listed in ascending order of their first value, and the last uses
        /// int.MaxValue as a catch-all. GetAILevel takes the first level whose Matches accepts the
        /// rank, so order matters: a looser level placed earlier would shadow the ones after it.
        /// </summary>
        private static IAILevelSelector CreateDefault()
        {
            // Each level carries a core, four agents and three master skill ids; the first level
            // lists 30203 twice, and AddMasterSkillId is called once for each listing.
            var levels = new List<AIDifficultyLevel>
                             {
                                 new AIDifficultyLevel(13, 60, 1, new LoadoutBuilder()
                                     .WithCore(720942, 1835014)
                                     .AddAgent(720906, 1836152)
                                     .AddAgent(720908, 1836153)
                                     .AddAgent(720914, 1836155)
                                     .AddAgent(720905, 1836156)
                                     .AddMasterSkillId(30202)
                                     .AddMasterSkillId(30203)
                                     .AddMasterSkillId(30203)
                                     .Build()),
                                 new AIDifficultyLevel(26, 45, 2, new LoadoutBuilder()
                                     .WithCore(720933, 1835009)
                                     .AddAgent(720906, 1836152)
                                     .AddAgent(720914, 1836155)
                                     .AddAgent(720908, 1836153)
                                     .AddAgent(720909, 1836154)
                                     .AddMasterSkillId(30202)
                                     .AddMasterSkillId(30209)
                                     .AddMasterSkillId(30203)
                                     .Build()),
                                 new AIDifficultyLevel(40, 30, 3, new LoadoutBuilder()
                                     .WithCore(720934, 1835010)
                                     .AddAgent(720913, 1836157)
                                     .AddAgent(720914, 1836155)
                                     .AddAgent(720908, 1836153)
                                     .AddAgent(720905, 1836156)
                                     .AddMasterSkillId(30202)
                                     .AddMasterSkillId(30209)
                                     .AddMasterSkillId(30206)
                                     .Build()),
                                 new AIDifficultyLevel(50, 30, 4, new LoadoutBuilder()
                                     .WithCore(720935, 1835012)
                                     .AddAgent(720913, 1836157)
                                     .AddAgent(720914, 1836155)
                                     .AddAgent(720924, 1836058)
                                     .AddAgent(720909, 1836154)
                                     .AddMasterSkillId(30307)
                                     .AddMasterSkillId(30206)
                                     .AddMasterSkillId(30208)
                                     .Build()),
                                 new AIDifficultyLevel(60, 30, 5, new LoadoutBuilder()
                                     .WithCore(720936, 1835013)
                                     .AddAgent(720913, 1836157)
                                     .AddAgent(720924, 1836058)
                                     .AddAgent(720925, 1836151)
                                     .AddAgent(720905, 1836156)
                                     .AddMasterSkillId(30105)
                                     .AddMasterSkillId(30206)
                                     .AddMasterSkillId(30208)
                                     .Build()),
                                 new AIDifficultyLevel(int.MaxValue, 30, 6, new LoadoutBuilder()
                                     .WithCore(720937, 1835011)
                                     .AddAgent(720913, 1836157)
                                     .AddAgent(720953, 1836148)
                                     .AddAgent(720924, 1836058)
                                     .AddAgent(720909, 1836154)
                                     .AddMasterSkillId(30207)
                                     .AddMasterSkillId(30206)
                                     .AddMasterSkillId(30208)
                                     .Build()),
                             };
            return new AILevelSelector(levels);
        }

        /// <summary>
        /// Declared after CreateDefault, and CreateDefault uses no other static field, so static
        /// initialisation order does not affect it.
        /// </summary>
        public static readonly IAILevelSelector Instance = CreateDefault();

        /// <summary>
        /// This initial empty list is replaced by the constructor argument; a null argument is
        /// stored as is.
        /// </summary>
        private readonly IEnumerable<AIDifficultyLevel> mDifficultyLevels =
            new List<AIDifficultyLevel>();

        public AILevelSelector(IEnumerable<AIDifficultyLevel> levels)
        {
            mDifficultyLevels = levels;
        }

        /// <summary>
        /// Returns null when no level matches the rank.
        /// </summary>
        public AIDifficultyLevel GetAILevel(int aiRank)
        {
            return mDifficultyLevels.FirstOrDefaultAotCompatible(level => level.Matches(aiRank));
        }
    }
}
