using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData
{
    /// <summary>
    /// Lookup of agent templates by template id, split into character and core templates.
    /// </summary>
    public interface IAgentData
    {
        ///<summary>
        /// Retrieves a specific character agent template.
        ///</summary>
        AgentTemplate GetCharacterAgentTemplate(int templateId);

        ///<summary>
        /// Retrieves a specific core agent template.
        ///</summary>
        AgentTemplate GetCoreAgentTemplate(int templateId);
        
        ///<summary>
        /// Retrieves a specific agent template. 
        /// </summary>
        AgentTemplate GetAgentTemplate(int templateId);

        /// <summary>
        /// Provides all character templates using this interface.
        /// </summary>
        IEnumerable<AgentTemplate> CharacterAgentTemplates { get; }

        /// <summary>
        /// Provides all core templates using this interface.
        /// </summary>
        IEnumerable<AgentTemplate> CoreAgentTemplates { get; }
    }
}
