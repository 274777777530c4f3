/*
 * Agent templates looked up by integer id or by name, plus an enumeration of all agent templates.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IAgentData
    {
        EntityTemplate this[int templateId] { get; }

        EntityTemplate this[string templateName] { get; }

        IEnumerable<EntityTemplate> AgentTemplates { get; }
    }
}
