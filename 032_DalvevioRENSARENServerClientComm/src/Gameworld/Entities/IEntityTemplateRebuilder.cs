/*
 * A fluent builder in which each step returns the rebuilder for chaining, and Build ends the chain
 * with an IEntityTemplate.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IEntityTemplateRebuilder
    {
        IEntityTemplateRebuilder SetGameplayPropertiesFromSnapshot();

        IEntityTemplateRebuilder SetLoadoutFromSnapshot();

        IEntityTemplate Build();

        IEntityTemplateRebuilder AddControlComponentFromSnapShot();

        IEntityTemplateRebuilder CopyComponentsFromSnapshot();

    }
}
