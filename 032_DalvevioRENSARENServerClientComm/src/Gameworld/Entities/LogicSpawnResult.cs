/*
 * Carries the entity produced by a spawn, and is set only in the constructor.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public class LogicSpawnResult
    {
        public Entity Entity { get; private set; }

        public LogicSpawnResult(Entity entity)
        {
            Entity = entity;
        }
    }
}
