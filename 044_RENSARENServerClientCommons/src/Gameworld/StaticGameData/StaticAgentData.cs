using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    /// <summary>
    /// The agent templates of the "agent" composite: characters and cores are held in the two
    /// composites of its AgentData and read from them on every access.
    /// </summary>
    public class StaticAgentData : IAgentData
    {
        private readonly AgentData mAgentData;

        public StaticAgentData(AgentData agentData)
        {
            mAgentData = agentData;
        }

        /// <summary>
        /// Single throws when no character template has the id, so an unknown id is never
        /// answered with null.
        /// </summary>
        public AgentTemplate GetCharacterAgentTemplate(int templateId)
        {
            return CharacterAgentTemplates.Single(t => t.Id == (ulong) templateId);
        }

        public AgentTemplate GetCoreAgentTemplate(int templateId)
        {
            return CoreAgentTemplates.Single(t => t.Id == (ulong) templateId);
        }

        /// <summary>
        /// Looks among the characters and the cores alike.
        /// </summary>
        public AgentTemplate GetAgentTemplate(int templateId)
        {
            return CharacterAgentTemplates.Concat(CoreAgentTemplates).Single(t => t.Id == (ulong) templateId);
        }

        public IEnumerable<AgentTemplate> CharacterAgentTemplates
        {
            get { return mAgentData.CharacterData.GetComponents<AgentTemplate>(); }
        }

        public IEnumerable<AgentTemplate> CoreAgentTemplates
        {
            get { return mAgentData.CoreData.GetComponents<AgentTemplate>(); }
        }
    }
}
