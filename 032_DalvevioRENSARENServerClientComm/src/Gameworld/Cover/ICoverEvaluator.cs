/*
 * Maps an entity to an ICoverType result for that entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover
{
    public interface ICoverEvaluator
    {
        ICoverType EvaluateCover(Entity entity);
    }
}
