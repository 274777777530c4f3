/*
 * Creates entities from templates, either looked up by id or passed in, and creates agent builders
 * from spawn info and a team. One overload also takes the id for the new entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IEntityFactory
    {
        IAgentEntityQueue AgentEntityQueue { get; }

        IAgentBuilder CreateAgentBuilder(CharacterSpawnInfo characterSpawnInfo, Team team);

        IEntityTemplate GetEntityTemplate(int templateId);

        Entity CreateEntityFromTemplate(IEntityTemplate template);

        Entity CreateEntityFromTemplateId(int templateId);

        Entity CreateEntityFromTemplateId(int templateId, int id);
    }
}
