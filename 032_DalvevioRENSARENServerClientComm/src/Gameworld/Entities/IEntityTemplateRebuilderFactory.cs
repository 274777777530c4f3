/*
 * Creates a rebuilder from a player character snapshot and a template, both passed as
 * EntityTemplate.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IEntityTemplateRebuilderFactory
    {
        IEntityTemplateRebuilder Create(EntityTemplate playerCharacterSnapshot, EntityTemplate template);
    }
}
