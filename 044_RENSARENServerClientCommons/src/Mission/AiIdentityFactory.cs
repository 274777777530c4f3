/*
 * Supplies the name and avatar shown for an AI opponent. For scripted matches both come from the
 * core data whose Id equals the agent id of the second team's ship in the scripted mission
 * matching challengeId. For every other match type they come from the difficulty level chosen for
 * aiRank, read against StaticGameData.Instance. The mission and core data sequences are copied
 * with ToList at construction, so later changes to them are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using RENSAREN.ServerClientCommons.Interfaces.Mission;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.ServerClientCommons.Mission
{
    public class AiIdentityFactory : IAiIdentityFactory
    {
        private readonly IAILevelSelector mAiLevelSelector;
        private readonly List<IScriptedMissionDefinition> mScriptedMissions;
        private List<ICoreData> mCoreData;

        public AiIdentityFactory(IAILevelSelector aiLevelSelector, 
            IEnumerable<IScriptedMissionDefinition> challenges,
            IEnumerable<ICoreData> coreData)
        {
            mAiLevelSelector = aiLevelSelector;
            mCoreData = coreData.ToList();
            mScriptedMissions = challenges.ToList();
        }

        public string GetAiName(MatchType matchType, ulong challengeId, int aiRank)
        {
            // Both Single calls throw if no item or more than one item matches. A scripted
            // challenge id must therefore name exactly one mission whose ship agent id names
            // exactly one core. The inner mission lookup is repeated for each core data entry
            // examined.
            return matchType == MatchType.Scripted
                       ? mCoreData.Single(d => d.Id == mScriptedMissions.Single(c => (ulong)c.Identifier == challengeId).SecondTeamLoadoutPreset.Ship.AgentId).
                             AICaptainName
                       : mAiLevelSelector.GetAILevel(aiRank).GetAIName(StaticGameData.Instance);
        }

        public string GetAiAvatar(MatchType matchType, ulong challengeId, int aiRank)
        {
            return matchType == MatchType.Scripted
                       ? mCoreData.Single(d => d.Id == mScriptedMissions.Single(c => (ulong)c.Identifier == challengeId).SecondTeamLoadoutPreset.Ship.AgentId).
                             AICaptainAvatar
                       : mAiLevelSelector.GetAILevel(aiRank).GetAIAvatar(StaticGameData.Instance);
        }
    }
}
