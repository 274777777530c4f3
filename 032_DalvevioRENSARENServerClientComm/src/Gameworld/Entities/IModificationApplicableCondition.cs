using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    /// <summary>
    /// Decides whether a movement modification (such as one that lets a path run through an
    /// entity) applies to an entity.
    /// </summary>
    public interface IModificationApplicableCondition : ICondition<Entity>
    {
    }
}
